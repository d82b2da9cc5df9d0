/*
 * Sizes and places the attached GUITexture once at startup: a quarter of the screen high and 1.53
 * times that wide, with its left edge at minus width/2.5, divided by 0.9 on screens narrower than
 * 3:2.
 */
using UnityEngine;

public class ShopTitle : MonoBehaviour {
	
	
	GUITexture gui;
	
	float screenWidth;
	float screenHeight;
	
	// Use this for initialization
	public void Start () {
		
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		if( gui == null )
			return;
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		float screenScale = 1f;
		if(screenWidth/screenHeight < 1.5f)
		{
			screenScale = 0.9f;
		}	
		
		Rect inset = gui.pixelInset;
		inset.x = -Screen.width/2.5f/screenScale;
		inset.height = Screen.height/4;
		inset.width = inset.height * 1.53f;
		gui.pixelInset = inset;
		
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
