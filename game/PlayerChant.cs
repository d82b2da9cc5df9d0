/*
 * Plays one randomly chosen chant clip when spawned and destroys its own object once destroyAfter
 * seconds, 7 by default, have passed.
 */
using UnityEngine;

[System.Serializable]
public class PlayerChant : MonoBehaviour {

	public float destroyAfter = 7;
	private float timer;
	public AudioClip[] playerChants;
	
	public void Start () {
		
		// The int Random.Range excludes its upper bound, so the index stays inside the array.
		var playerChant = playerChants[Random.Range(0, playerChants.Length)];
		audio.PlayOneShot(playerChant);
	}
	
	// Update is called once per frame
	public void  Update (){
		timer += Time.deltaTime;
		if (destroyAfter <= timer)
			Destroy(gameObject);
	}
}
