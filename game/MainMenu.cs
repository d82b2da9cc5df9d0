/*
 * Draws the main menu on each GUI pass and routes its buttons to level loading, the mechanic shop,
 * the achievement and leaderboard views and external pages. Start signs in to both social
 * services, sizes the buttons from the screen width, restores the coin total and reopens the shop
 * if a stored flag asks for it. While the shop is showing, OnGUI draws nothing and the shop object
 * is active; DisableMechanicShop reverses that and shows an interstitial. Escape opens the quit
 * dialog, whose object answers through Quit or DoNotQuit by message.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {

	public Texture splashScreenTexture;
	public Texture blackTexture;
	public Texture followUsTexture;
	public Texture coinsTexture;
	public GUIStyle labelStyle;
	
	private float imageWidth;
	private float imageHeight;
	/// <summary>
	/// Set when Play is pressed so later GUI passes draw only the splash screen while the level
	/// loads.
	/// </summary>
	private bool isLoading;
	/// <summary>
	/// While true, OnGUI draws no menu buttons and leaves the screen to the shop object; set by the
	/// shop button or the stored flag, cleared by DisableMechanicShop.
	/// </summary>
	private bool isShowingShop;
	private float buttonWidth;
	private float buttonHeight;
	private float mechanicShopButtonWidth;
	private float mechanicShopButtonHeight;
	private float gameCenterButtonWidth;
	private float gameCenterButtonHeight;
	private float aboutSongButtonWidth;
	private float aboutSongButtonHeight;
	private float coinsLength;
	
	public GUIStyle playNowButtonStyle;
	public GUIStyle mechanicShopButtonStyle;
	public GUIStyle gameCenterButtonStyle;
	public GUIStyle googleAchmtsButtonStyle;
	public GUIStyle googleLdrbrdsButtonStyle;
	public GUIStyle aboutSongButtonStyle;
	public GUIStyle twitterButtonStyle;
	public GUIStyle facebookButtonStyle;
	public GameObject mechanicShop ;
    public GameObject overlay;
	public int totalCoins ;
	public AudioClip buttonClickSound;
	public AudioClip backButtonClickSound;
	public AudioClip playButtonClickSound;
	public GameObject advertisement;
	/// <summary>
	/// Screen size captured once in Start; OnGUI uses it only for the aspect test, while the rects
	/// read Screen directly.
	/// </summary>
	private float screenWidth;
	private float screenHeight;
	
	public GameObject quitDialog;
	
	public void  Start (){
		
		GoogleGPGS.Instance().Login();
		
		//For external purpose on iOS 
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		
		Social.localUser.Authenticate((bool success) => {
			if (success){
				Debug.Log("Authentication successful");
				var userInfo = "Username: " + Social.localUser.userName + 
					"\nUser ID: " + Social.localUser.id +
					"\nIsUnderage: " + Social.localUser.underage;
				Debug.Log(userInfo);
			}
			else
				Debug.Log("Authentication failed");
		});
		// Widths come from the screen width and heights from fixed ratios; on a 1920-wide screen
		// the Play button is about 590.8 by 247.2.
		buttonWidth = Screen.width / 3.25f;
		buttonHeight = buttonWidth / 2.39f;
		mechanicShopButtonWidth = Screen.width / 7;
		mechanicShopButtonHeight = mechanicShopButtonWidth / 1.53f;
		gameCenterButtonWidth = Screen.width / 8;
		gameCenterButtonHeight = gameCenterButtonWidth / 1.45f;
		aboutSongButtonWidth = Screen.width / 8;
		aboutSongButtonHeight = aboutSongButtonWidth / 0.766f;
		imageWidth = Screen.width / 2;
		imageHeight = imageWidth / 2.63f;
		coinsLength = Screen.width / 30;
		labelStyle.fontSize = Screen.width / 30;
		isLoading = false;
		
		// A first run stores a zero total so the key exists from then on.
		if (!PlayerPrefs.HasKey ("TotalCoins")) 
		{
			PlayerPrefs.SetInt ("TotalCoins", 0);
		}
		totalCoins = PlayerPrefs.GetInt ("TotalCoins");
		
		// A nonzero OpenMechanicShop flag opens the shop straight away, and it is reset to 0 so
		// the next load of this scene starts on the menu again.
		if (PlayerPrefs.GetInt("OpenMechanicShop") != 0)
		{
			isShowingShop = true;
			mechanicShop.SetActive(true); 
			overlay.SendMessage("DisplayBlackTexture");
            PlayerPrefs.SetInt("OpenMechanicShop", 0);
		}
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}

	// Update is called once per frame
	public void  Update (){
		// The dialog opens only while hidden, so holding Escape does not replay the click sound
		// every frame.
		if (Input.GetKey(KeyCode.Escape) && !quitDialog.active)
		{
			quitDialog.SetActive(true);
			audio.PlayOneShot(buttonClickSound);
		}
	}

	public void  OnGUI (){
		
		// Only one of three states is drawn: the loading splash, the menu, or nothing while the
		// shop is showing.
		if (isLoading)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width , Screen.height), blackTexture);
			GUI.DrawTexture(new Rect((Screen.width / 2) - (imageWidth /2), (Screen.height / 2) - (imageHeight / 2), imageWidth, imageHeight), splashScreenTexture);
			
		}
		else if (!isShowingShop)
		{
			float buttonFactorSmallHeight = 1.0f;
			float buttonFactorSmallWidth = 1.0f;
			float widthFactor = 1.0f;
			
			// Screens narrower than 3:2, such as 4:3 at about 1.33, shrink the social buttons and
			// shift some buttons through the factors below.
			if (screenWidth/screenHeight < 3/2f)
			{
				buttonFactorSmallHeight = 0.8f;
				buttonFactorSmallWidth = 0.9f;
				widthFactor = 0.975f;
			}
			
			// Play sets isLoading before loading Level 1 so any further GUI pass shows the splash.
			if(GUI.Button(new Rect(Screen.width * (2.55f / 4) / widthFactor, Screen.height * (3.4f / 4) - (buttonHeight / 2), buttonWidth, buttonHeight), string.Empty, playNowButtonStyle))
			{
				isLoading = true;
				Application.LoadLevel("Level 1");
				audio.PlayOneShot(playButtonClickSound);
			}
			
			// Opening the shop darkens the animated background through the overlay and starts
			// loading an interstitial, which DisableMechanicShop shows later.
			if(GUI.Button(new Rect(Screen.width * 0.21f * buttonFactorSmallWidth, Screen.height * (3.5f / 4) - (mechanicShopButtonHeight / 2), mechanicShopButtonWidth, mechanicShopButtonHeight), string.Empty, mechanicShopButtonStyle))
			{
				isShowingShop = true;
			    mechanicShop.SetActive(true); 
		        overlay.SendMessage("DisplayBlackTexture");
				audio.PlayOneShot(buttonClickSound);
				
				// Unity's object-to-bool test skips the ad message when no advertisement object is
				// assigned or it has been destroyed.
				if (advertisement)
					advertisement.SendMessage("PreloadInterstitial");
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.035f, Screen.height * (1.4f / 4) / buttonFactorSmallWidth - (aboutSongButtonHeight / 2), aboutSongButtonWidth * 0.85f, aboutSongButtonHeight * 0.85f), string.Empty, aboutSongButtonStyle))
			{
				Application.OpenURL("http://song.example/");
				audio.PlayOneShot(buttonClickSound);
			}
			
			// Achievements and leaderboards go through the GoogleGPGS wrapper logged in at Start.
			if(GUI.Button(new Rect(Screen.width * 0.025f * buttonFactorSmallWidth, Screen.height * (2.25f / 4) - (gameCenterButtonHeight / 2), gameCenterButtonWidth, gameCenterButtonWidth), string.Empty, googleAchmtsButtonStyle))
			{
				GoogleGPGS.Instance().ShowAchievements();
				audio.PlayOneShot(buttonClickSound);
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.055f * buttonFactorSmallWidth, Screen.height * (3.2f / 4) - (gameCenterButtonHeight / 2), gameCenterButtonWidth, gameCenterButtonWidth), string.Empty, googleLdrbrdsButtonStyle))
			{
				GoogleGPGS.Instance().ShowAllLeaderboards();
				audio.PlayOneShot(buttonClickSound);
			}
			
			GUI.DrawTexture(new Rect(Screen.width * 0.785f, Screen.height * 0.175f, Screen.width / 6, (Screen.width / 6) / 3.51f), followUsTexture);
			// Each social button opens its page, then reports the matching achievement to each
			// service where the player is signed in; the two checks are independent, so either,
			// both or neither may report.
			if(GUI.Button(new Rect(Screen.width * 0.82f, Screen.height * 0.275f, Screen.height / 5.5f * buttonFactorSmallHeight, Screen.height / 5.5f * buttonFactorSmallHeight) , string.Empty, twitterButtonStyle))
			{
				Application.OpenURL("http://www.twitter.com/weldano");
				audio.PlayOneShot(buttonClickSound);			
				if (GoogleGPGS.Instance().IsUserLoggedIn())
					GoogleGPGS.Instance().UnlockAchievement("YOUR_TWITTER_ACHIEVEMENT_ID");
				
				//GameCenter or PlayGames 
				if (Social.localUser.authenticated)
				{
					// Progress 100 marks the achievement complete; the callback only logs the
					// outcome.
					Social.ReportProgress("grp.autorash.twitter", 100, (bool result) => {
						if (result)
						{
							Debug.Log("Reported achievement");
						}
						else
						{
							Debug.Log("Failed to report achievement");
						}
					});
				}
			}
			if(GUI.Button(new Rect(Screen.width * 0.82f, Screen.height * 0.485f * buttonFactorSmallWidth, Screen.height / 5.5f * buttonFactorSmallHeight, Screen.height / 5.5f * buttonFactorSmallHeight) , string.Empty, facebookButtonStyle))
			{
				Application.OpenURL("https://www.facebook.com/example-page");
				audio.PlayOneShot(buttonClickSound);
				if (GoogleGPGS.Instance().IsUserLoggedIn())
					GoogleGPGS.Instance().UnlockAchievement("YOUR_FACEBOOK_ACHIEVEMENT_ID");
				
				if (Social.localUser.authenticated)
				{
					Social.ReportProgress("grp.autorash.facebook", 100, (bool result) => {
						if (result)
						{
							Debug.Log("Reported achievement");
						}
						else
						{
							Debug.Log("Failed to report achievement");
						}
						
					});
				}
			}
			// The total is reread from PlayerPrefs on each pass, so a changed stored total shows
			// at once.
			totalCoins = PlayerPrefs.GetInt ("TotalCoins");
			GUI.DrawTexture(new Rect(Screen.width * 0.785f, Screen.height * 0.05f, coinsLength, coinsLength), coinsTexture);
			// The count sits just right of the coin icon, offset by a quarter of the icon's width.
			GUI.Label(new Rect(Screen.width * 0.785f + coinsLength * 1.25f, Screen.height * 0.05f, coinsLength, coinsLength), totalCoins.ToString(), labelStyle);
		}
		
	}
	
	/// <summary>
	/// Undoes the shop opening: menu drawing resumes, the overlay animates again, and the
	/// interstitial preloaded when the shop opened is shown.
	/// </summary>
	public void  DisableMechanicShop (){
		isShowingShop = false;
		mechanicShop.SetActive(false); 
		overlay.SendMessage("HideBlackTexture");
		audio.PlayOneShot(backButtonClickSound);
		
		if (advertisement)
			advertisement.SendMessage("ShowInterstitial");
	}
	
	//-------------------QUIT CONFIRMATION
	public void Quit()
	{
		Application.Quit();
	}
	
	public void DoNotQuit()
	{
		// Hiding the dialog lets Update open it again on the next Escape press.
		quitDialog.SetActive(false);
	}
}
