/*
 * Runs a mechanic shop where saved coins buy upgrades to three stats. Start reads speed,
 * acceleration, handling and TotalCoins from PlayerPrefs, creating them as 3, 2, 1 and 0 when
 * missing, and sizes fonts from screen width. Each OnGUI pass redraws the stats as dot bars in the
 * attached GUIText and draws a price and BOOST button for each stat below level 10. A purchase
 * deducts coins, raises the level, saves both and reports a first-upgrade achievement. The main
 * menu button passes control back by sending DisableMechanicShop.
 */
using UnityEngine;

public class Shop : MonoBehaviour {
	GUIText gui;
	
	int speed,acceleration,handling;
	string speedBar,accelBar,handlingBar;
	/// <summary>
	/// Loop counter shared by the bar loops in OnGUI; each fill loop leaves it where the padding
	/// loop continues.
	/// </summary>
	int i ;
	public GUIStyle buttonStyle;
	public GUIStyle mainMenuButtonStyle;
	public GUIStyle labelStyle;
	public GUIStyle coinsLabelStyle;
	
	float mmWidth;
	float mmHeight;
	
	public GameObject mainMenu;	
	public Texture coinsTexture;	
	float coinsLength;
	/// <summary>
	/// Copy of the saved total read in Start, written back to PlayerPrefs after each purchase.
	/// </summary>
	public int totalCoins = 0;
	
	public void Start () {

		
		gui = (GUIText)GetComponent(typeof(GUIText));
		// Without a GUIText, setup stops here and the stats and totalCoins keep their zero
		// defaults.
		if( gui == null )
			return;
			
		Vector2 offset = gui.pixelOffset;
		// Moves the stats text left by an eighth of the screen width.
		offset.x = -Screen.width/8;
		gui.pixelOffset = offset;
			
		if(!PlayerPrefs.HasKey ("speed")) 
		{
			PlayerPrefs.SetInt ("speed",3);
		}
		if(!PlayerPrefs.HasKey ("acceleration")) 
		{
			PlayerPrefs.SetInt ("acceleration",2);
		}
		if(!PlayerPrefs.HasKey ("handling")) 
		{
			PlayerPrefs.SetInt ("handling",1);
		}			
		
		speed = PlayerPrefs.GetInt ("speed");
		acceleration = PlayerPrefs.GetInt ("acceleration");
		handling = PlayerPrefs.GetInt ("handling");
		
		
		gui.fontSize = Screen.width/35;
		buttonStyle.fontSize = Screen.width/30;
		labelStyle.fontSize = Screen.width/30;
		
        // Main menu button is 1/3.25 of the screen width with a 3:1 shape.
        mmWidth = Screen.width/3.25f;
   		mmHeight = mmWidth/3;
		
		coinsLength = Screen.width/20;
        coinsLabelStyle.fontSize = Screen.width/20;
		
		if(!PlayerPrefs.HasKey ("TotalCoins")) 
		{
			PlayerPrefs.SetInt ("TotalCoins",0);
		}			
			
		totalCoins = PlayerPrefs.GetInt("TotalCoins");
	}
	
	public void OnGUI()
	{		
		
		speedBar = string.Empty;
		accelBar = string.Empty;
		handlingBar = string.Empty;
		i = 0;
		// Each bar is the level in dots padded with spaces to 10 characters: speed 3 gives three
		// dots and seven spaces. A level above 10 gets no padding.
		for(;i < speed ; i++)
			speedBar = speedBar + "•"; 
		for(;i < 10 ; i++)
			speedBar = speedBar + " "; 
		i = 0;
		for(;i < acceleration ; i++)
			accelBar = accelBar + "•"; 
		for(;i < 10 ; i++)
			accelBar = accelBar + " "; 
		i = 0;
		for(;i < handling; i++)
			handlingBar = handlingBar + "•"; 
		for(;i < 10 ; i++)
			handlingBar = handlingBar + " "; 
		
		gui.text = "TOP SPEED\n" 
			+ speedBar + 
				"\n\nACCELERATION\n" + accelBar + 
					"\n\nHANDLING\n" + handlingBar;			
		
		float buttonWidth = Screen.width/6;
		// Price is the level times 1000: at speed 3 a boost costs 3000 and the next one 4000. At
		// 10 the row disappears, and a click without enough coins does nothing.
		if(speed < 10)
		{
			GUI.Label (new Rect(Screen.width*2.25f/4 ,Screen.height * 1f/4 ,buttonWidth, buttonWidth/2),(speed * 1000).ToString(),labelStyle);
			if (GUI.Button (new Rect(Screen.width * 2.65f/4 ,Screen.height * 1f/4 ,buttonWidth, buttonWidth/2), "BOOST",buttonStyle)
			    && speed < 10 && totalCoins >= (speed * 1000)) 
			{
				audio.Play ();
				totalCoins -= (speed * 1000);
				PlayerPrefs.SetInt ("TotalCoins",totalCoins);
				speed++;				
				PlayerPrefs.SetInt ("speed",speed);							
				
				// The first-upgrade achievement is reported on every purchase, not only the first.
				if(GoogleGPGS.Instance().IsUserLoggedIn())
					GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_FIRST_UPGRADE_ID");

				if (Social.localUser.authenticated){
					
					Social.ReportProgress("grp.autorash.firstupgrade", 100f, (result) => {
						Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
					});
				}				
			}
		}
		
		if(acceleration < 10)
		{
			// Acceleration costs 900 per level and handling 750, with the same rules as speed.
			GUI.Label (new Rect(Screen.width*2.25f/4 ,Screen.height * 1.7f/4 ,buttonWidth, buttonWidth/2),(acceleration * 900).ToString(),labelStyle);
			if (GUI.Button (new Rect(Screen.width * 2.65f/4 ,Screen.height * 1.7f/4 ,buttonWidth, buttonWidth/2), "BOOST",buttonStyle)
			    && acceleration < 10 && totalCoins >= (acceleration * 900)) 
			{		
				audio.Play ();
				totalCoins -= (acceleration * 900);
				PlayerPrefs.SetInt ("TotalCoins",totalCoins);        
				acceleration++;
				PlayerPrefs.SetInt ("acceleration",acceleration);	
				
				if(GoogleGPGS.Instance().IsUserLoggedIn())
					GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_FIRST_UPGRADE_ID");
				
				if (Social.localUser.authenticated) {
					
					Social.ReportProgress("grp.autorash.firstupgrade", 100f, (result) => {
						Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
					});
				}		
			}	
		}
		
		if(handling < 10)
		{
			GUI.Label (new Rect(Screen.width*2.25f/4 ,Screen.height * 2.4f/4 ,buttonWidth, buttonWidth/2),(handling * 750).ToString(),labelStyle);
			if (GUI.Button (new Rect(Screen.width * 2.65f/4 ,Screen.height * 2.4f/4 ,buttonWidth, buttonWidth/2), "BOOST",buttonStyle)
			    && handling < 10 && totalCoins >= (handling * 750)) 
			{	
				audio.Play ();
				totalCoins -= (handling * 750);
				PlayerPrefs.SetInt ("TotalCoins",totalCoins);        
				handling++;			
				PlayerPrefs.SetInt ("handling",handling);
				
				if(GoogleGPGS.Instance().IsUserLoggedIn())		
					GoogleGPGS.Instance().UnlockAchievement("ACHIEVEMENT_FIRST_UPGRADE_ID");
				
				if (Social.localUser.authenticated){
					
					Social.ReportProgress ("grp.autorash.firstupgrade", 100f, (result) => {
						Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
					});
				}
			}
		}		
		
		// Coin icon and total are vertically centred at 85% of the screen height.
		GUI.DrawTexture (new Rect (Screen.width*0.6f,Screen.height*3.4f/4 - coinsLength/2,coinsLength, coinsLength),coinsTexture);	
		GUI.Label (new Rect (Screen.width * 0.67f,Screen.height*3.4f/4 - coinsLength/2,coinsLength, coinsLength),totalCoins.ToString(),coinsLabelStyle);
		
		if (GUI.Button (new Rect (Screen.width*0.065f,Screen.height*3.4f/4 - mmHeight/2,mmWidth,mmHeight),"",mainMenuButtonStyle))
		{				
			// The shop closes only through this message to mainMenu.
			mainMenu.SendMessage("DisableMechanicShop");						
		}
	}
}
