/*
 * Shows the result of a finished race with immediate-mode GUI and updates saved progress.
 * SetPosition picks the title, counts first-place finishes in PlayerPrefs and reports wins and win
 * milestones to GoogleGPGS and Unity's Social API. SetCoins reports the race coins and adds them
 * to the saved TotalCoins. Start sizes fonts and layout from the screen and rolls a random share
 * bonus. OnGUI then draws the stats and the share, shop, menu and replay buttons, and once a
 * button starts loading another scene it draws only a black cover with the splash image.
 */
using UnityEngine;


/// <summary>
/// Post-race results screen. TopBar sends SetPosition and SetCoins as it activates this screen, so
/// they arrive before Start, which leaves what they set alone; OnGUI reads it.
/// </summary>
public class RaceStats : MonoBehaviour {
	public Texture splashScreenTexture;
	public Texture blackTexture;
	/// <summary>
	/// Size of the splash image drawn while loading, computed in Start.
	/// </summary>
	float imageWidth;
	float imageHeight;
	/// <summary>
	/// Set after a button starts a scene load; from then on OnGUI draws the loading cover instead
	/// of the results.
	/// </summary>
	bool isLoading;
	
	public GUIStyle titleTextStyle;
	public GUIStyle statsLabelTextStyle;
	public GUIStyle statsTextStyle;
	public GUIStyle bonusTextStyle;
	
	public GUIStyle playAgainButtonStyle;
	public GUIStyle shopButtonStyle;
	public GUIStyle mainMenuButtonStyle;
	
	public GUIStyle twitterButtonStyle;
	public GUIStyle facebookButtonStyle;
	public GUIStyle gPlusButtonStyle;
	
	public Texture shareBGTexture;
	
	/// <summary>
	/// Filled by SetPosition and SetCoins. The label prints position over 5, and SetPosition has
	/// titles only for 1 to 5.
	/// </summary>
	int position = 0;
	int coins = 0;
	
	string titleString;
	
	/// <summary>
	/// 0 shows the Facebook button and 1 the Google+ one, in the same slot.
	/// </summary>
	int shareOption = 0;
	
	public GameObject advertisement;
	
	float screenWidth;
	float screenHeight;
	
	/// <summary>
	/// Limits the Twitter bonus to one credit per visit to this screen and switches which bonus
	/// text is shown.
	/// </summary>
	bool isBonusAwarded = false;
	/// <summary>
	/// Public, but Start overwrites it with a random value, so an inspector value does not last.
	/// </summary>
	public int bonusCoinsValue;
	public GameObject facebookObject;
	
	public void Start ()
	{
		// Font sizes follow screen height with integer division: on a 1080-pixel-high screen the
		// title gets 108, labels 77 and values 80.
		titleTextStyle.fontSize = Screen.height/10;
		statsLabelTextStyle.fontSize = Screen.height/14;
		statsTextStyle.fontSize = (int)(Screen.height/13.5f);	
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		// Screens narrower than 3:2 get a title at height/20, such as 1024x768 (ratio 1.33), where
		// it becomes 38.
		if(screenWidth/screenHeight < 1.5f)
		{
			titleTextStyle.fontSize= Screen.height/20;
		}
		
		bonusTextStyle.fontSize = Screen.width/40;		
		
		// Half the screen wide with a 2.63 width-to-height ratio: a screen 1920 wide gives 960 by
		// about 365.
		imageWidth = Screen.width/2;
		imageHeight = imageWidth/2.63f;
		
		isLoading = false;
		if(advertisement)
			advertisement.SendMessage("PreloadInterstitial");
		// Integer Random.Range excludes its upper bound, so shareOption is 0 or 1 and the bonus is
		// 100 to 999.
		shareOption = Random.Range(0,2);
		bonusCoinsValue = Random.Range(100,1000);
	}
	
	// Update is called once per frame
	public void Update (){
		
	}
	
	public void OnGUI()
	{
		
		if(isLoading)
		{
			GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height),blackTexture);
			GUI.DrawTexture (new Rect (Screen.width/2 - imageWidth/2, Screen.height/2 - imageHeight/2, imageWidth, imageHeight),splashScreenTexture);
		}
		else
		{ 
			float screenScale = 1f;
			float screenScaleTime = 1f;
			// On screens narrower than 3:2 the share buttons shrink to 75% and the middle bottom
			// button moves left.
			if(screenWidth/screenHeight < 1.5f)
			{
				screenScale = 0.75f;
				screenScaleTime = 0.95f;
			}		
			
			GUI.Label (new Rect (0,Screen.height * 0.14f, Screen.width, Screen.height/10),titleString,titleTextStyle);
			GUI.Label (new Rect (0,Screen.height * 0.4f, Screen.width/2, Screen.height/10),"POSITION\nCOINS EARNED\n\n",statsLabelTextStyle);
			// Uses the same line layout as the label column, so each value sits beside its label,
			// with position shown as e.g. 2/5.
			GUI.Label (new Rect (Screen.width/1.9f,Screen.height * 0.4f, Screen.width/2, Screen.height/10),position.ToString() + "/5\n" + coins.ToString() + "\n\n",statsTextStyle);
			
			if(isBonusAwarded == false)
				GUI.Label (new Rect (Screen.width*0.175f,Screen.height * 0.465f, Screen.width/2.75f, (Screen.width/2.75f)/3),"YOU CAN SHARE YOUR ACHIEVEMENT ON \nTWITTER AND GET FREE " + bonusCoinsValue + " COINS AS BONUS",bonusTextStyle);	
			else
				GUI.Label (new Rect (Screen.width*0.175f,Screen.height * 0.465f, Screen.width/2.75f, (Screen.width/2.75f)/3),"YOUR BONUS HAS BEEN ADDED! WHY NOT UPGRADE\nYOUR AUTO FROM THE MECHANIC SHOP?",bonusTextStyle);	
			
			// Panel behind the Twitter button and the Facebook or Google+ button drawn over it.
			GUI.DrawTexture (new Rect(Screen.width*0.545f,Screen.height *0.45f, Screen.width/2.75f, (Screen.width/2.75f)/3),shareBGTexture);
			string link = "http://link.example/race";
			
			// Side is height/6 in integer division times screenScale: 1080 high gives 180, or 135
			// on a narrow screen.
			if (GUI.Button (new Rect (Screen.width * 0.685f, Screen.height * 0.475f, (Screen.height/6 * screenScale), (Screen.height/6 * screenScale)), "",twitterButtonStyle)) 
			{
				
				string[] tweetMessages = new string[] 
				{
					"I scored " + coins.ToString() + " coins in #AutoRickshawRash by @weldano. Oh, I’m loving this game! #Android #iOS",
					"I scored " + coins.ToString() + " coins in #AutoRickshawRash by @weldano. Yes, This game is awesome! #Android #iOS",
					"I scored " + coins.ToString() + " coins in #AutoRickshawRash by @weldano. Yeah, This game simply rocks! #Android #iOS",
					"I scored " + coins.ToString() + " coins in #AutoRickshawRash by @weldano. Wow, I love this game! #Android #iOS",
					"I scored " + coins.ToString() + " coins in #AutoRickshawRash by @weldano. It's fun and I love this game! #Android #iOS",
					"I scored " + coins.ToString() + " coins in #AutoRickshawRash by @weldano. This game is superb! #Android #iOS",
					"I scored " + coins.ToString() + " coins in #AutoRickshawRash by @weldano. This game is cool! #Android #iOS",
					"I scored " + coins.ToString() + " coins in #AutoRickshawRash by @weldano. I get smashed in this game! #Android #iOS",
					"I scored " + coins.ToString() + " coins in #AutoRickshawRash by @weldano. Yaa... This game rocks| #Android #iOS",
					"I scored " + coins.ToString() + " coins in #AutoRickshawRash by @weldano. Absolutely amazing game! #Android #iOS" 
				};				
				
				// One of the ten messages is chosen at random, URL-escaped and placed in a tweet
				// intent URL together with the share link.
				string twitterURL = "https://twitter.com/intent/tweet?text=" + 
					WWW.EscapeURL(tweetMessages[Random.Range(0, tweetMessages.Length)]) + "&url=" + link;
				
				Application.OpenURL(twitterURL);
				// TotalCoins is read fresh here, so the bonus is added on top of the race coins
				// SetCoins already saved.
				if(isBonusAwarded == false)
				{
					int coinsOld = PlayerPrefs.GetInt ("TotalCoins");
					coinsOld += bonusCoinsValue;
					PlayerPrefs.SetInt ("TotalCoins",coinsOld);
					isBonusAwarded = true;
				}
				
			}
			
			// Only one of these two buttons is drawn, and neither gives a bonus.
			if(shareOption == 0)
			{
				
				if (GUI.Button (new Rect (Screen.width * 0.79f, Screen.height * 0.475f, (Screen.height/6* screenScale), (Screen.height/6* screenScale)), "",facebookButtonStyle)) 
				{	
					Application.OpenURL("http://www.facebook.com/sharer.php?u=" + WWW.EscapeURL (link));
				}
			}
			else
			{
				if (GUI.Button (new Rect (Screen.width * 0.79f, Screen.height * 0.475f, (Screen.height/6 * screenScale), (Screen.height/6 * screenScale)), "",gPlusButtonStyle)) 
				{
					Application.OpenURL("https://plus.google.com/share?url=" + WWW.EscapeURL (link));
				} 
			}
			
			// The three bottom buttons are squares height/4.5 wide, each x minus half that width,
			// centring them at about 13.7%, 70% (66.5% on narrow screens) and 85.3% of the screen
			// width.
			float bottomButtonWidth = Screen.height / 4.5f;
			if (GUI.Button (new Rect (Screen.width * 0.41f / 3 - bottomButtonWidth / 2, Screen.height * 0.675f, bottomButtonWidth, bottomButtonWidth), "",shopButtonStyle)) 
			{
				// Stores a flag for the main menu scene; this code only writes it.
				PlayerPrefs.SetInt("OpenMechanicShop",1);
				Application.LoadLevel("Main Menu");
				// Set after the load call so the remaining GUI passes on this screen show the
				// loading cover.
				isLoading = true;
			}
			
			if (GUI.Button (new Rect (Screen.width * 2.1f * screenScaleTime / 3 - bottomButtonWidth / 2, Screen.height * 0.675f, bottomButtonWidth, bottomButtonWidth), "",mainMenuButtonStyle)) 
			{
				// Only the main menu button shows the interstitial that Start asked to preload.
				if(advertisement)
					advertisement.SendMessage("ShowInterstitial");
				
				Application.LoadLevel("Main Menu");
				isLoading = true;
			}
			
			
			if (GUI.Button (new Rect (Screen.width * 2.56f / 3 - bottomButtonWidth / 2, Screen.height * 0.675f, bottomButtonWidth, bottomButtonWidth), "",playAgainButtonStyle)) 
			{
				Application.LoadLevel("Level 1");
				
				isLoading = true;
			}
		}
	}
	
	public void SetPosition (int pos)
	{
		// Positions 2 to 5 only choose a title. Any other value leaves titleString as it was, and
		// only first place touches saved data or online services.
		position = pos;
		
		if(1 == position)
		{
			titleString = "YOU CAME FIRST. CONGRATULATIONS!";
			int racesWon = 0;
			if(!PlayerPrefs.HasKey ("RacesWon")) 
			{
				PlayerPrefs.SetInt ("RacesWon",0);
			}			
			
			// Every first place adds one to the saved count, including repeated calls for the same
			// race.
			racesWon = PlayerPrefs.GetInt ("RacesWon");
			racesWon++;
			PlayerPrefs.SetInt("RacesWon",racesWon);
			
			// Each service is reported to only when signed in; otherwise the win is just counted
			// locally.
			if(GoogleGPGS.Instance().IsUserLoggedIn())		
				GoogleGPGS.Instance ().SubmitScore("LEADERBOARD_RACES_WON_ID",racesWon);
			
			if (Social.localUser.authenticated){
				Social.ReportScore (racesWon,"grp.autorash.raceswon",(result) => {
					Debug.Log(result ? "Reported score successfully" : "Failed to report score");
				});		
			}			
						
			string ID = null;
			bool isRacesWon = false;
			
			// Tiers are tested from the highest down, so only the highest one reached is reported:
			// 12 wins gives the 10-win tier. Each later win at 5 or more reports its tier again.
			if(racesWon >= 100)
			{
				ID = "grp.autorash.100wins";
				ID = "ACHIEVEMENT_100_WINS_ID";
				isRacesWon = true;
			}
			else if(racesWon >= 50)
			{
				ID = "grp.autorash.50wins";
				ID  = "ACHIEVEMENT_50_WINS_ID";
				isRacesWon = true;
			}
			else if(racesWon >= 25)
			{
				ID = "grp.autorash.25wins";
				ID = "ACHIEVEMENT_25_WINS_ID";
				isRacesWon = true;
			}
			else if(racesWon >= 15)
			{
				ID = "grp.autorash.15wins";
				ID = "ACHIEVEMENT_15_WINS_ID";
				isRacesWon = true;
			}
			else if(racesWon >= 10)
			{
				ID = "grp.autorash.10wins";
				ID = "ACHIEVEMENT_10_WINS_ID";
				isRacesWon = true;
			}
			else if(racesWon >= 5)
			{
				ID = "grp.autorash.5wins";
				ID = "ACHIEVEMENT_5_WINS_ID";
				isRacesWon = true;
			}
			
			// Below 5 wins no tier matched, ID stays null and nothing is reported.
			if(isRacesWon)
			{
				
				if(GoogleGPGS.Instance().IsUserLoggedIn())		
					GoogleGPGS.Instance().UnlockAchievement(ID);
				
				if (Social.localUser.authenticated){
					Social.ReportProgress (ID, 100, (result) => {
						Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
					});
				}
				
			}
		}
		else if(2 == position)
			titleString = "YOU CAME SECOND. YAY!";
		else if(3 == position)
			titleString = "YOU CAME THIRD. NOT BAD!";
		else if(4 == position)
			titleString = "YOU CAME FOURTH";
		else if(5 == position)
			titleString = "YOU CAME FIFTH.";
	}

	/// <summary>
	/// Reports the race coins as a score, then adds them to the saved TotalCoins, so each call adds
	/// its coins again.
	/// </summary>
	public void SetCoins (int coinsVal)
	{
		if(GoogleGPGS.Instance().IsUserLoggedIn())		
			GoogleGPGS.Instance ().SubmitScore("LEADERBOARD_COINS_EARNED_ID",coinsVal);
		
		if (Social.localUser.authenticated){
			Social.ReportScore (coinsVal,"grp.autorash.coinsearned",(result) => {
				Debug.Log(result ? "Reported score successfully" : "Failed to report score");
			});		
		}
		
		coins = coinsVal;
		
		int totalCoins = 0;
		// Creates the key as 0 before the read-add-save below.
		if(!PlayerPrefs.HasKey ("TotalCoins")) 
		{
			PlayerPrefs.SetInt ("TotalCoins",0);
		}
		
		totalCoins = PlayerPrefs.GetInt ("TotalCoins");
		totalCoins += coins;
		PlayerPrefs.SetInt("TotalCoins",totalCoins);
	}
}
