/*
 * Each frame, spins a wheel mesh by its WheelCollider's rpm, turns it by the steer angle, and sets
 * it on the ground found by a downward ray.
 */
using UnityEngine;
	
[System.Serializable]
[AddComponentMenu("CarPhys/AIScripts/AIWheelCollider")]
public class AIWheelCoillider  : MonoBehaviour
{
	/*Set the wheels to rotate according to car speed and steer
	 */
	
	public WheelCollider myWheelCollider;

	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// Dividing rpm by 60 gives turns per second, and times 360 and deltaTime gives degrees
		// this frame: 120 rpm at 0.02 s is 14.4 degrees.
		transform.Rotate( myWheelCollider.rpm / 60 * 360 * Time.deltaTime,0,0 );
		RaycastHit hit;
		Vector3 position;
		Vector3 angles = transform.localEulerAngles;
		angles.y = myWheelCollider.steerAngle - transform.localEulerAngles.z;
		transform.localEulerAngles = angles;
		if (Physics.Raycast( myWheelCollider.transform.position, -myWheelCollider.transform.up, out hit, myWheelCollider.radius + myWheelCollider.suspensionDistance))
			position = hit.point + ( myWheelCollider.transform.up * myWheelCollider.radius );
		else
			position = myWheelCollider.transform.position - ( myWheelCollider.transform.up * myWheelCollider.suspensionDistance );
		
		transform.position = position;
	}
}
