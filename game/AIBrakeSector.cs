using UnityEngine;

/// <summary>
/// Brakes the rear wheels of AI cars inside at or above minCarSpeed and releases them below it, so
/// speed settles near that limit.
/// </summary>
[System.Serializable]
[AddComponentMenu("CarPhys/AIScripts/AIBrakeSector")]
public class AIBrakeSector : MonoBehaviour {
	
	/*Brake sector script for AI at checkpoint
	*/
	
	//Sector's brake power
	public float maxBreakTorque;
		
	//Minimum speed of car for sector to work	
	public float minCarSpeed;

	public virtual void OnTriggerStay(Collider other){
		// The car script is read from the collider's root, so any child collider triggers; a root
		// without AICarScript throws.
		if(other.tag == "AI"){
			//Get current speed of AI car
			float carSpeed = ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).currentSpeed;
			
			//If the speed is at least minCarSpeed, set inSector as true and break
			if(carSpeed >= minCarSpeed){
				((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).inSector = true;	
				((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRR.brakeTorque = maxBreakTorque;
				((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRL.brakeTorque = maxBreakTorque;
			}
				
			//Otherwise, set inSector to false and let go of breaks
			else{
				((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).inSector = false;
				((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRR.brakeTorque = 0;
				((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRL.brakeTorque = 0;
			}

			//In any case, set isBreaking attribute in AICarScript to true
			((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).isBreaking = true;
		}
	}
	
	//When car leaves the sector, let go of the brakes
	public virtual void OnTriggerExit(Collider other){
		// Runs when any one collider leaves; if others are still inside, the next stay step brakes
		// again.
		if(other.tag == "AI"){
			((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).inSector = false;
			((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRR.brakeTorque = 0;
			((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRL.brakeTorque = 0;
			((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).isBreaking = false;
		}
	}
	
	

}
