using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs one level of the route: counts the seconds played and ends the level with its outcome,
/// saved for the GameOver scene.
/// </summary>
public class GameManagerScript : MonoBehaviour {

	public List<GameObject> passengerpoint = new List<GameObject>();
	public bool gameOver = false;
	public bool endPosition = false;
	public float levelTime = 120f;
	public int fare = 100;
	private float timePlayed;

	void Awake () {
		// Both flags are static, so a restarted or next level would start with its passengers walking.
		PassengerDropController.arrived = false;
		passengeranimationcontroller.arrived = false;
	}

	void Update () {
		timePlayed += Time.deltaTime;
		if (gameOver) {
			EndLevel ("Crash");
		} else if (endPosition) {
			EndLevel ("LevelComplete");
		} else if (timePlayed >= levelTime) {
			EndLevel ("TimeUp");
		}
	}

	public void SkipLevel () {
		EndLevel ("LevelSkipped");
	}

	void EndLevel (string outcome) {
		PlayerPrefs.SetString ("GameOver", outcome);
		PlayerPrefs.SetInt ("Time", (int)timePlayed);
		// GameOver adds "Earning" to "TotalEarning" on every outcome, so only a completed route earns.
		PlayerPrefs.SetInt ("Earning", outcome == "LevelComplete" ? fare : 0);
		Application.LoadLevel ("GameOver");
	}
}
