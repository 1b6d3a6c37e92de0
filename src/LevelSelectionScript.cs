/*
 * Drives the level-selection screen from the saved UnlockedLevel count: buttons up to that count
 * become interactable, and Update re-reads the count every frame so unlocks show at once. Picking
 * a level saves it as Level, shows loading and an ad, then loads GamePlay after two seconds; Back
 * returns to vehicle selection after the same delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {
    public UnityEngine.UI.Button[] levelButton;

	public int levelNum = 1;
	private int unlockLevelNum ;
	public GameObject unlockaddbutton;
	public GameObject loading;
	public GameObject lockDialogue;
	public GameObject levelSelectionPanel;
	public GameObject vehicalSelectionPanel;
	public GameObject bus;
    public GameObject city;
	

	// Use this for initialization

	void Start () {

	// A missing key reads as 0, so a first run starts with level 1 unlocked.
	if(PlayerPrefs.GetInt("UnlockedLevel") == 0){
			PlayerPrefs.SetInt("UnlockedLevel",1);
			unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
			}
	else
		{
			unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		}

        levelNum = 1;
		unlockLevels (unlockLevelNum);
		setLevelDefault ();

	}
	
	// Update is called once per frame
	void Update () {

		if (unlockLevelNum == 15) {
			unlockaddbutton.SetActive(false);
		}
		unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		unlockLevels (unlockLevelNum);
	}


	void unlockLevels(int num){
		// Bounded by the array too, so a count above the button total, e.g. 20 with 15 buttons,
		// unlocks only those 15.
		for (int i = 0; i < num && i < levelButton.Length; i++) {
			levelButton [i].transform.GetComponent<Image> ().color = new Color (255, 255, 255, 1); 
			levelButton [i].GetComponent<Button> ().interactable = true;

		}
	}
	void setLevelDefault(){
	}
	public void LoadLevel(int level)
	{
		loading.SetActive (true);
		PlayerPrefs.SetInt("Level",level);
		AdmobScript.Hidee();
        UnityAdsHelper.ShowAd();
        StartCoroutine (waitforLevel ());

	}
	/// <summary>
	/// Raises the saved count by one on every call with no cap of its own; unlockLevels limits it
	/// to the buttons that exist.
	/// </summary>
	public void levelunlockadd(){
		AdmobScript.instance.showInterstitial ();
		PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt("UnlockedLevel") + 1);
        unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		unlockLevels (unlockLevelNum);

	}
	public void Back(){
		loading.SetActive (true);
		AdmobScript.instance.showInterstitial ();
		StartCoroutine (waitBack());
	}

	IEnumerator waitBack() {
		yield return new WaitForSeconds (2f);
		levelSelectionPanel.SetActive (false);
		vehicalSelectionPanel.SetActive (true);
        city.SetActive(true);
        bus.SetActive (true);

		loading.SetActive (false);
		StopCoroutine (waitBack());

	}
	
	IEnumerator waitforLevel() {
		yield return new WaitForSeconds (2f);

		UnityEngine.SceneManagement.SceneManager.LoadScene("GamePlay");


	}
}
