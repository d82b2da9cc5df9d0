using UnityEngine;

/// <summary>
/// Drives an AI car along the path: the front wheels steer toward the current path object, the rear
/// wheels get maxTorque below topSpeed, and each path object reached is reported to the top bar.
/// </summary>
[System.Serializable]
[AddComponentMenu("CarPhys/AIScripts/AICarScript")]
public class AICarScript : MonoBehaviour {

	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;

	public float topSpeed = 150f;
	public float maxTorque = 50f;
	public float maxSteer = 15.0f;
	public float maxBrakeTorque = 100f;
	public float currentSpeed = 0f;

	//Set by AIBrakeSector while the car is braked inside a sector
	public bool inSector;
	public bool isBreaking;

	public UnityScript.Lang.Array path;
	public Transform pathGroup;
	public int currentPathObj = 0;
	public float distFromPath = 20.0f;

	//This car's number, 1 to 4, for ReportAI<n>Checkpoint on the top bar
	public int carNumber;
	public GameObject topBar;

	public void Start () {
		GetPath();
	}

	void GetPath () {
		Component[] arrayPath = pathGroup.GetComponentsInChildren(typeof(Transform));
		path = new UnityScript.Lang.Array();
		foreach (Transform i in arrayPath) {
			if (i != pathGroup.transform) {
				path[path.length] = i;
			}
		}
	}

	public void FixedUpdate () {
		CalculateSpeed();

		//At the end of the path the car stops and keeps its last report
		if (currentPathObj == path.length) {
			wheelRL.motorTorque = 0;
			wheelRR.motorTorque = 0;
			wheelRL.brakeTorque = maxBrakeTorque;
			wheelRR.brakeTorque = maxBrakeTorque;
			return;
		}

		GetSteer();
		Move();
	}

	void GetSteer () {
		Vector3 lpos = transform.InverseTransformPoint(new Vector3(((Transform)path[currentPathObj]).position.x, transform.position.y, ((Transform)path[currentPathObj]).position.z));
		float steer = maxSteer * (lpos.x / lpos.magnitude);
		wheelFL.steerAngle = steer;
		wheelFR.steerAngle = steer;

		if (lpos.magnitude <= distFromPath) {
			currentPathObj++;
			topBar.SendMessage("ReportAI" + carNumber + "Checkpoint", currentPathObj);
		}
	}

	void CalculateSpeed () {
		//Convert from RPM to Km/h as CarControleScript does
		currentSpeed = 6 * wheelRL.radius * wheelRL.rpm * 60 / 1000;
		currentSpeed = Mathf.Round(currentSpeed);
	}

	void Move () {
		//Brake torque is left to AIBrakeSector
		if (currentSpeed < topSpeed && !inSector) {
			wheelRL.motorTorque = maxTorque;
			wheelRR.motorTorque = maxTorque;
		} else {
			wheelRL.motorTorque = 0;
			wheelRR.motorTorque = 0;
		}
	}
}
