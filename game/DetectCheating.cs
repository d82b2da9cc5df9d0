using UnityEngine;

[System.Serializable]
public class DetectCheating : MonoBehaviour {

	public void  Start (){

	}
	
	// Update is called once per frame
	public void  Update (){
		
	}
	
	public void  OnCollisionEnter (){
		
	}
}
