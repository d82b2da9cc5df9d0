using UnityEngine;

[System.Serializable]
public class MainMenuOverlaySprite : MonoBehaviour {
	
	public int index ;
	private GUITexture gui;
	//The frames
	public  Texture[] spriteTextures;
	public  Texture blackTexture;
	public bool displayBlackTexture;
	//FPS
	public float framesPerSecond = 25;
	
	public void  Start (){
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		if (gui == null) return;
		
		//position ---------------
		Rect inset = gui.pixelInset;
		inset.x = -Screen.width / 2f ;
		inset.y = -Screen.height / 2f ;
		//Set the dimensions.
		inset.height = Screen.height;
		// Width is fixed at a 1.78 ratio to the height, and x centres it, so the sides crop on
		// screens narrower than that ratio.
		inset.width = Screen.height * 1.78f;
		
		// set position based on width--------
		inset.x = -Screen.width / 2f + ((Screen.width/2f) - (inset.width / 2f));
		gui.pixelInset = inset;
		
		//start with first frame
		index = 0;
	}
	
	public void  Update (){
	}
	
	public void  OnGUI (){
		// Animate based on the framerate
		if (displayBlackTexture)
		{
			gui.texture = blackTexture;
		}
		else
		{
			// The frame is derived from elapsed time, not a counter, so the speed does not depend
			// on how often OnGUI runs. At 25 fps, 1.0 s gives frame 25 % 6 = 1.
			index = (int)(Time.time * framesPerSecond);
			//Replace with your animation length
			index = index % 6;
			gui.texture=spriteTextures[index];
		}
	}
	
	/// <summary>
	/// Called by name through SendMessage from MainMenu.
	/// </summary>
	public void DisplayBlackTexture()
	{
		displayBlackTexture = true;
	}
	
	public void HideBlackTexture()
	{
		displayBlackTexture = false;
	}
}
