/*
 * Shows a black screen with a centred splash image, half the screen wide at a 2.63 width-to-height
 * ratio. A coroutine started in Start waits half a second and then loads the Main Menu scene.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

	
	public Texture splashScreenTexture;
	public Texture blackTexture;
	float imageWidth;
	float imageHeight;
	// Use this for initialization
	public void Start () {
		
		imageWidth = Screen.width/2;
		imageHeight = imageWidth/2.63f;
		
		StartCoroutine(LoadScene());
		
	}	
	
	public IEnumerator LoadScene()
	{
		yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel ("Main Menu");		
	}
	public void OnGUI()
	{
			GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height),blackTexture);
			GUI.DrawTexture (new Rect (Screen.width/2 - imageWidth/2, Screen.height/2 - imageHeight/2, imageWidth, imageHeight),splashScreenTexture);
	}
}
