/*
 * Draws the pause panel with buttons that return to the main menu, restart Level 1 or resume play.
 * Each button first sets Time.timeScale back to 1 so the next scene or resumed play runs at normal
 * speed; resuming is handed to the topBar object by a Resume message. After a level load is
 * requested, isLoading switches drawing to a full black screen with the splash image.
 */
using UnityEngine;

[System.Serializable]
public class PauseMenu : MonoBehaviour {
		
	public Texture blackTexture;
	public GUIStyle titleTextStyle;
	public Texture splashScreenTexture;
	public Texture fullblackTexture;
	
	private float imageWidth;
	private float imageHeight;
	private bool isLoading;
	
	public GUIStyle mainMenuButtonStyle;
	public GUIStyle restartButtonStyle;
	public GUIStyle resumeButtonStyle;
	/// <summary>
	/// Side of each square button, set in Start to Screen.height / 4.5, so 240 on a 1080-high
	/// screen.
	/// </summary>
	public float buttonLength;
	public GameObject topBar;
	
	private float screenWidth;
	private float screenHeight;
	
	public void Start()
	{
		titleTextStyle.fontSize = Screen.height / 10;
		buttonLength = Screen.height / 4.5f;
		imageWidth = Screen.width / 2;
		imageHeight = imageWidth / 2.63f;
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		isLoading = false;
	}
	
	public void OnGUI()
	{		
		if (isLoading)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width , Screen.height), fullblackTexture);
			GUI.DrawTexture(new Rect((Screen.width / 2) - (imageWidth /2), (Screen.height / 2) - (imageHeight / 2), imageWidth, imageHeight), splashScreenTexture);
			
		}
		else
		{
			// The dimmed panel covers the middle two thirds of the screen in each direction,
			// centred.
			GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.width / 1.5f) / 2, Screen.height / 2 - (Screen.height / 1.5f) / 2 , Screen.width / 1.5f, Screen.height / 1.5f), blackTexture);
			GUI.Label(new Rect(0, Screen.height * (3/10.0f), Screen.width, Screen.height / 10), "PAUSED", titleTextStyle);
			
			float buttonFactorSmallHeight = 1.0f;
			float widthFactor = 1.0f;
			
			// On screens narrower than 3:2 the buttons shrink to 80%, and dividing by 0.95 moves
			// the restart and resume buttons slightly right.
			if (screenWidth/screenHeight < 3/2f)
			{
				buttonFactorSmallHeight = 0.8f;
				widthFactor = 0.95f;
			}
			
			// Buttons sit at 30%, 55% and 70% of the width, offset by half the unshrunk length.
			if (GUI.Button(new Rect(Screen.width* 3/10.0f- (buttonLength/2), Screen.height * 5/10.0f, buttonLength * buttonFactorSmallHeight, buttonLength * buttonFactorSmallHeight), string.Empty, mainMenuButtonStyle))
			{
				Time.timeScale = 1;
				Application.LoadLevel("Main Menu");
				isLoading = true;
			}
			
			if (GUI.Button(new Rect(Screen.width* 5.5f/10.0f / widthFactor - (buttonLength/2), Screen.height * 5/10.0f, buttonLength * buttonFactorSmallHeight, buttonLength * buttonFactorSmallHeight), string.Empty, restartButtonStyle))
			{
				Time.timeScale = 1;
				Application.LoadLevel("Level 1");
				isLoading = true;
			}
			
			if (GUI.Button(new Rect(Screen.width* 7/10.0f / widthFactor - (buttonLength/2), Screen.height * 5/10.0f, buttonLength * buttonFactorSmallHeight, buttonLength * buttonFactorSmallHeight), string.Empty, resumeButtonStyle))
			{
				Time.timeScale = 1;
				topBar.SendMessage("Resume");
			}
		}
	}
}
