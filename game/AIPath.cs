using UnityEngine;

[System.Serializable]
[AddComponentMenu("CarPhys/AIScripts/AIPath")]
public class AIPath : MonoBehaviour {
	
	/*
	 * AIPath class for AI obj, to draw the path the AI car will travel
	 */
	
	//Array of transforms for each checkpoint
	public UnityScript.Lang.Array path;
	
	//Ray color used in debugging
	public Color rayColor = Color.white;
	
	/// <summary>
	/// Rebuilt on every gizmo draw, so moved or reordered checkpoints show at once. Route order is
	/// hierarchy order, nested children included.
	/// </summary>
	public virtual void OnDrawGizmos () {
		
		//Set the ray color
		Gizmos.color = rayColor;
		
		//Search for all checkpoints
		Component[] pathTransform = transform.GetComponentsInChildren(typeof(Transform));
		
		//Add to path array, path[path.length] increases the array length every new CP
		path = new UnityScript.Lang.Array();
		
		//Add each CP obj to list
		foreach( Transform path_Transform in pathTransform){
			if(path_Transform != transform){
				path[path.length] = path_Transform;			
			}
		}

		
		//For each point, do ray tracing line to the next
		for( int pathCount = 0; pathCount < path.length; pathCount ++){
			Transform path_Transform = (Transform)path[pathCount];
			Vector3 current_Position = path_Transform.position;
			
			// Drawn open: the last point isn't joined to the first, and the first gets no sphere.
			if(pathCount>0){
				Transform previous_Transform = (Transform)path[pathCount-1];
				Vector3 previous_Position = previous_Transform.position;
				Gizmos.DrawLine(previous_Position,current_Position);
			
				Gizmos.DrawWireSphere(current_Position,.3f);
						
			}
		}
	}

}
