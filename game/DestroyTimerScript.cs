/*
 * Destroys its own game object once accumulated frame time reaches destroyAfter seconds, seven by
 * default.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CarPhys/Scripts/Destroy Timer Script")]

public class DestroyTimerScript : MonoBehaviour {
	
	public float destroyAfter=7f;	
	
	private float timer;
	
	// Update is called once per frame
	void Update () 
	{
		timer+=Time.deltaTime;
		
		if(destroyAfter<=timer)
			Destroy(gameObject);
	}

}
