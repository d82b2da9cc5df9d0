/*
 * Draws a full-screen quit prompt with Yes and No buttons and forwards the choice to the main menu
 * object as a Quit or DoNotQuit message, playing this object's audio source on either press.
 */
using UnityEngine;

[System.Serializable]
public class QuitConfirmation : MonoBehaviour {
		
	public Texture blackTexture;
	public GUIStyle titleTextStyle;
	
	
	private float imageWidth;
	private float imageHeight;
	
	private float screenWidth;
	private float screenHeight;
	
	private float buttonLength;
	
	public GUIStyle noStyle;
	public GUIStyle yesStyle;
	
	public GameObject mainMenu;
	
	public void Start()
	{
		// Sizes follow screen height, so a 1080-high screen gets 60-point title text and 240-point
		// buttons.
		titleTextStyle.fontSize = Screen.height / 18;
		buttonLength = Screen.height / 4.5f;
		imageWidth = Screen.width / 2;
		imageHeight = imageWidth / 2.63f;
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	
	public void OnGUI()
	{
		
		float buttonFactorSmallHeight = 1.0f;
		float widthFactor = 1.0f;
		
		// Screens narrower than 3:2 shrink both buttons to 80%.
		if (screenWidth/screenHeight < 3/2f)
		{
			buttonFactorSmallHeight = 0.8f;
			widthFactor = 0.95f;
		}
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width , Screen.height), blackTexture);
		GUI.Label(new Rect(0, Screen.height * (3/10.0f), Screen.width, Screen.height / 10), "ARE YOU SURE YOU WANT TO QUIT", titleTextStyle);
		
		// Yes and No sit one twelfth of the screen width left and right of centre; on a 1920 by
		// 1080 screen Yes starts at 960 - 120 - 160 = 680.
		if (GUI.Button(new Rect((Screen.width/2) - (buttonLength/2) - Screen.width/12, Screen.height * 5/10.0f, buttonLength * buttonFactorSmallHeight, buttonLength * buttonFactorSmallHeight), string.Empty, yesStyle))
		{
			mainMenu.SendMessage("Quit");
			audio.Play();
		}
		
		if (GUI.Button(new Rect((Screen.width/2) - (buttonLength/2) + Screen.width/12, Screen.height * 5/10.0f, buttonLength * buttonFactorSmallHeight, buttonLength * buttonFactorSmallHeight), string.Empty, noStyle))
		{
			mainMenu.SendMessage("DoNotQuit");
			audio.Play();
		}
	}
}
