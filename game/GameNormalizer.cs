/*
 * Once at scene start, sets the player's car stats from stored upgrade levels, then rolls random
 * stats for each opponent within ranges capped by the player's values.
 */
using UnityEngine;

[System.Serializable]
public class GameNormalizer : MonoBehaviour {

	public GameObject player;
	public GameObject[] opponents;
	
	public void  Start (){
		// Missing keys get levels 3, 2 and 1, which are the baselines the formulas below subtract,
		// so a first run gets the base stats exactly.
		if (!PlayerPrefs.HasKey("speed"))
		{
			PlayerPrefs.SetInt("speed", 3);
		}
		if (!PlayerPrefs.HasKey("acceleration"))
		{
			PlayerPrefs.SetInt("acceleration", 2);
		}
		if (!PlayerPrefs.HasKey("handling"))
		{
			PlayerPrefs.SetInt("handling", 1);
		}
		
		int playerSpeed = PlayerPrefs.GetInt("speed");
		int playerAcceleration = PlayerPrefs.GetInt("acceleration");
		int playerHandling = PlayerPrefs.GetInt("handling");
		
		CarControleScript playerCar = (CarControleScript) player.GetComponent(typeof(CarControleScript));
		// Each level above or below its baseline shifts the stat linearly; speed level 5 gives 135
		// + 2 * 6.43 = 147.86.
		playerCar.topSpeed = 135 + ((playerSpeed - 3) * 6.43f);
		playerCar.maxTorque = 20 + ((playerAcceleration - 2) *(1.25f));
		playerCar.maxSteer = 15 + ((playerHandling - 1) * 1.67f);
		
		foreach (GameObject opponent in opponents)
		{
			AICarScript opponentCar = (AICarScript) opponent.GetComponent(typeof(AICarScript));
			
			// The player is set first so these ranges can use its values; with top speed 135 an
			// opponent gets 90 to 150.
			opponentCar.topSpeed = Random.Range(90f, playerCar.topSpeed + 15);
			opponentCar.maxTorque = Random.Range(20f, playerCar.maxTorque + 5);
			opponentCar.maxSteer = Random.Range(15f, playerCar.maxSteer);
		}
	}
	
	// Update is called once per frame
	public void  Update (){
		
	}
}
