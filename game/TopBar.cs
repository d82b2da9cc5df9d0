/*
 * Draws the race HUD with a pause button, coin count and race position out of five, and handles
 * pausing, the coin sound and the finish screen. Other objects feed it through UpdateCoins, the
 * Report checkpoint methods and CompleteRace. Resume hides the pause menu opened by Escape or the
 * button.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

[System.Serializable]
public class TopBar : MonoBehaviour{
	
	// needed textures
	public Texture topbarBG;
	public GUIStyle pauseButtonStyle;
	
	public GUIStyle coinsLabelStyle;
	public Texture coinsTexture;
	float coinsLength;
	int coinsEarned;
	int currentCheckpoint;
	int currentPlayerCheckpoint;
	int nOpponentsAhead;
	public int playerPosition;
	
	int opponent1CP;
	int opponent2CP;
	int opponent4CP;
	int opponent3CP;
	
	public bool isRaceCompleted;
	public bool isStatsDisplayed;
	public GameObject raceStats;
	public GameObject pauseMenu;
	float pitchValue;
	
	bool isPaused;
	
	//ADS
	public GameObject advertisement;
	
	// Use this for initialization
	public virtual void Start () 
	{
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner (true);
		// The sign-in result is only logged and nothing else here depends on it.
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				Debug.Log ("Authentication successful");
				string userInfo = "Username: " + Social.localUser.userName + 
					"\nUser ID: " + Social.localUser.id + 
						"\nIsUnderage: " + Social.localUser.underage;
				Debug.Log (userInfo);
			}
			else
				Debug.Log ("Authentication failed");
		});

		// These are integer divisions, so a 1280-pixel-wide screen gives a 64-pixel coin icon and
		// font.
		coinsLength = Screen.width/20;
		coinsLabelStyle.fontSize = Screen.width/20;
		coinsEarned = 0;
		currentCheckpoint = 0;
		playerPosition = 1;
		isRaceCompleted = false;
		isStatsDisplayed = false;
		pitchValue = 1f;
		isPaused = false;
		
		if(advertisement)
			advertisement.SendMessage("PreloadInterstitial");
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// Ignored while paused, so a held key pauses once, and once race stats are shown, so the
		// finish screen can't be paused.
		if(Input.GetKey(KeyCode.Escape) && !isStatsDisplayed && !isPaused)
		{
			Time.timeScale = 0;
			isPaused = true;
			pauseMenu.SetActive(true);
			
			if(advertisement)
				advertisement.SendMessage("ShowInterstitial");
		}
	}
	
	
	
	public virtual void OnGUI() 
	{
		
		// Once the race is completed the HUD is no longer drawn, and the stats panel is switched
		// on only once.
		if(isRaceCompleted)
		{
			if(!isStatsDisplayed)
			{
				raceStats.SetActive(true);
				isStatsDisplayed = true;
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.width/14.44f),topbarBG);
			
			if(!isPaused)
			{
				if(GUI.Button(new Rect(0 ,0,Screen.width/9,Screen.width/9/2.29f), string.Empty, pauseButtonStyle))
				{
					Time.timeScale = 0;
					isPaused = true;
					pauseMenu.SetActive(true);
					if(advertisement)
						advertisement.SendMessage("ShowInterstitial");
	            }
			}
	
			GUI.DrawTexture(new Rect(Screen.width/2-Screen.width/11,Screen.height/100,coinsLength,coinsLength),coinsTexture);
			GUI.Label(new Rect(Screen.width/2-Screen.width/40,0,coinsLength,coinsLength),coinsEarned.ToString(),coinsLabelStyle);
			// The total of five covers the player and the four opponents tracked below.
			GUI.Label(new Rect(Screen.width-coinsLength*3.25f/2,0,coinsLength,coinsLength),playerPosition.ToString()+"/5",coinsLabelStyle);
		}
	}
	
	public virtual void UpdateCoins(int coinsValue)
	{
		coinsEarned = coinsValue;
		if(coinsValue>0){
			// Pitch rises 0.001 per coin and drops back to 1 after passing 1.5, about 500 pickups
			// later.
			audio.pitch = pitchValue;
			audio.Play();
			pitchValue+=0.001f;
			if(pitchValue > 1.5f)
				pitchValue = 1f;
		}
	}
	
	/// <summary>
	/// Position starts at 1 and gains one for each opponent at or past the player's checkpoint, so
	/// ties count against the player: cp 5 against 6, 5, 3 and 2 gives 3.
	/// </summary>
	public virtual void ReportPlayerCheckpoint(int cp)
	{
		playerPosition = 1;
		if(cp <= opponent1CP)
			playerPosition ++;
		if(cp <= opponent2CP)
			playerPosition ++;
		if(cp <= opponent3CP)
			playerPosition ++;
		if(cp <= opponent4CP)
			playerPosition ++;
	}
	public virtual void ReportAI1Checkpoint(int cp)
	{
		opponent1CP = cp;	
	}
	public virtual void ReportAI2Checkpoint(int cp)
	{
		opponent2CP = cp;	
	}
	public virtual void ReportAI3Checkpoint(int cp)
	{
		opponent3CP = cp;	
	}
	public virtual void ReportAI4Checkpoint(int cp)
	{
		opponent4CP = cp;	
	}
	
	public virtual void CompleteRace()
	{
		// Setting this stops OnGUI drawing the HUD on its next pass.
		isRaceCompleted = true;
		
		raceStats.SetActive(true);
		raceStats.SendMessage("SetPosition",playerPosition);
		raceStats.SendMessage("SetCoins",coinsEarned);
	}	
	
	public virtual void Resume()	
	{
		isPaused = false;
		pauseMenu.SetActive(false);
	}
	
	

}
