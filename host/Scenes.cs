// The three scenes, built in code as Unity's scene files would hold them: the game's own scripts,
// wired as they expect. Styles are named after their fields; textures, clips and materials are
// blank placeholders named after their fields.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.Scenes["Splash"] = () => Add<SplashScreen>(new GameObject("Splash"));
		Engine.Scenes["Main Menu"] = MainMenuScene;
		Engine.Scenes["Level 1"] = Level1;
	}

	/// <summary>
	/// Adds T, then gives every public field still null a blank placeholder named after the field:
	/// a GUIStyle, a Texture2D for any Texture type, an AudioClip or a Material. Array fields and
	/// fields of other types stay null, so callers must set them afterwards, and a field that
	/// already holds a value keeps it.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component, new()
	{
		T c = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(c) == null))
		{
			if (f.FieldType == typeof(GUIStyle))
				f.SetValue(c, new GUIStyle { name = f.Name });
			else if (typeof(Texture).IsAssignableFrom(f.FieldType))
				f.SetValue(c, new Texture2D { name = f.Name });
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(Material))
				f.SetValue(c, new Material { name = f.Name });
		}
		return c;
	}

	/// <summary>
	/// The parent is set first because the parent setter keeps the world position, so the
	/// localPosition written afterwards ends up relative to the parent rather than to the world
	/// origin.
	/// </summary>
	static GameObject Child(string name, GameObject parent, Vector3 localPosition)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>A prefab is kept out of the running scene; Instantiate copies it in.</summary>
	static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		Add<AudioSource>(go);
		// The GameObject constructor put it in Engine.Objects; taking it out keeps the template
		// out of Physics.Live, so it never moves or collides.
		Engine.Objects.Remove(go);
		return go;
	}

	/// <summary>
	/// A new object each call, so the menu and the race each hold their own; in Level 1 the TopBar
	/// and RaceStats share the single one made there.
	/// </summary>
	static GameObject Advertisement()
	{
		var ad = new GameObject("Advertisement");
		Add<Advertisement>(ad);
		return ad;
	}

	static void MainMenuScene()
	{
		var menuObject = new GameObject("Main Menu");
		Add<AudioSource>(menuObject);
		var menu = Add<MainMenu>(menuObject);
		menu.overlay = new GameObject("Overlay");
		Add<GUITexture>(menu.overlay);
		// Add leaves array fields null, so the six sprite textures are made here, named
		// spriteTextures0 to spriteTextures5.
		Add<MainMenuOverlaySprite>(menu.overlay).spriteTextures = Enumerable.Range(0, 6).Select(i => new Texture2D { name = "spriteTextures" + i }).ToArray();
		menu.mechanicShop = new GameObject("Mechanic Shop");
		Add<GUIText>(menu.mechanicShop);
		Add<AudioSource>(menu.mechanicShop);
		Add<Shop>(menu.mechanicShop).mainMenu = menuObject;
		var title = Child("ShopTitle", menu.mechanicShop, new Vector3());
		Add<GUITexture>(title).texture = new Texture2D { name = "shopTitle" };
		Add<ShopTitle>(title);
		// Hidden once built; ShopTitle is its child, so activeInHierarchy hides that too.
		menu.mechanicShop.SetActive(false);
		menu.quitDialog = new GameObject("Quit Dialog");
		Add<AudioSource>(menu.quitDialog);
		Add<QuitConfirmation>(menu.quitDialog).mainMenu = menuObject;
		menu.quitDialog.SetActive(false);
		menu.advertisement = Advertisement();
	}

	/// <summary>A body with a box and four wheels: front left, front right, rear left, rear right.</summary>
	static WheelCollider[] Car(string name, Vector3 position)
	{
		var car = new GameObject(name);
		car.transform.position = position;
		car.AddComponent<Rigidbody>().mass = 10;
		car.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1.6f, 2.8f);
		// Index i picks the corner: an even i is left (x -0.7) and an i below 2 is front (z 1), so
		// i = 2, RL, sits at (-0.7, -0.2, -1). Rigidbody.Drive steers only with wheels whose local
		// z is positive, which are FL and FR.
		return new[] { "FL", "FR", "RL", "RR" }.Select((n, i) => Child("Wheel" + n, car, new Vector3(i % 2 == 0 ? -0.7f : 0.7f, -0.2f, i < 2 ? 1 : -1)).AddComponent<WheelCollider>()).ToArray();
	}

	static void Level1()
	{
		// A centre at z 450 with length 1000 and width 60 lays the road from z -50 to 950 and from
		// x -30 to 30, with its top at y 0.
		var road = Add<BoxCollider>(new GameObject("road"));
		road.center = new Vector3(0, -0.5f, 450);
		road.size = new Vector3(60, 1, 1000);
		var path = new GameObject("Path");
		Add<AIPath>(path);
		// One x offset per checkpoint; checkpoint i+1 sits at z 100·(i+1), so the eight run from z
		// 100 to 800.
		float[] xs = { 0, 6, -6, 0, 8, -8, 4, 0 };
		for (int i = 0; i < xs.Length; i++)
			Child("Checkpoint " + (i + 1), path, new Vector3(xs[i], 0, 100 * (i + 1)));

		var ad = Advertisement();
		var top = new GameObject("TopBar");
		Add<AudioSource>(top);
		var bar = Add<TopBar>(top);
		bar.advertisement = ad;
		bar.pauseMenu = new GameObject("PauseMenu");
		Add<PauseMenu>(bar.pauseMenu).topBar = top;
		bar.pauseMenu.SetActive(false);
		bar.raceStats = new GameObject("RaceStats");
		var stats = Add<RaceStats>(bar.raceStats);
		stats.advertisement = ad;
		bar.raceStats.SetActive(false);
		stats.facebookObject = new GameObject("Facebook");
		Add<PostToFacebookDuringGameplay>(stats.facebookObject);
		stats.facebookObject.SetActive(false);

		var w = Car("Auto", new Vector3(0, 0.5f, 0));
		var auto = w[0].transform.root.gameObject;
		Add<AudioSource>(auto);
		Add<Renderer>(auto);
		var car = Add<CarControleScript>(auto);
		car.wheelFL = w[0];
		car.wheelFR = w[1];
		car.wheelRL = car.dataWheel = w[2];
		car.wheelRR = w[3];
		car.gearRatio = new[] { 20, 40, 60, 80, 100, 120, 140, 160 };
		car.topBar = top;
		car.pathGroup = path.transform;
		car.facebookObject = stats.facebookObject;
		car.backLightObject = Child("Back Light", auto, new Vector3(0, 0, -1.4f));
		// Prefabs are out of Engine.Objects, so these two take part in the race only through the
		// copies Instantiate makes.
		car.collisionSound = Prefab("Collision Sound");
		Add<DestroyTimerScript>(car.collisionSound);
		car.playerChantSound = Prefab("Player Chant");
		Add<PlayerChant>(car.playerChantSound).playerChants = new[] { new AudioClip { name = "playerChants" } };

		var opponents = new GameObject[4];
		for (int n = 1; n <= 4; n++)
		{
			// n from 1 to 4 puts the rivals at x -9, -3, 3 and 9, 8 m behind the player's start at
			// z 0.
			var aw = Car("Auto AI", new Vector3(n * 6 - 15, 0.5f, -8));
			opponents[n - 1] = aw[0].transform.root.gameObject;
			opponents[n - 1].tag = "AI";
			var ai = Add<AICarScript>(opponents[n - 1]);
			ai.wheelFL = aw[0];
			ai.wheelFR = aw[1];
			ai.wheelRL = aw[2];
			ai.wheelRR = aw[3];
			ai.carNumber = n;
			ai.topBar = top;
			ai.pathGroup = path.transform;
			foreach (var wheel in aw)
				Add<AIWheelCoillider>(Child(wheel.name + " Visual", opponents[n - 1], wheel.transform.localPosition)).myWheelCollider = wheel;
		}

		// A trigger box spanning z 430 to 470 across the whole road width; because it is a
		// trigger, overlaps with it send OnTrigger messages to both boxes instead of collision
		// messages.
		var sector = new GameObject("AIBrakeSector");
		sector.transform.position = new Vector3(0, 1, 450);
		var zone = Add<BoxCollider>(sector);
		zone.isTrigger = true;
		zone.size = new Vector3(60, 2, 40);
		var brakes = Add<AIBrakeSector>(sector);
		brakes.minCarSpeed = 60;
		brakes.maxBreakTorque = 150;
		var normalizer = Add<GameNormalizer>(new GameObject("GameNormalizer"));
		normalizer.player = auto;
		normalizer.opponents = opponents;
	}
}
