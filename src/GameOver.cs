using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
   
	public GameObject skipLevelDialogue;
	public GameObject NextBtnSkip;
	public GameObject crash;
	public GameObject timeUp;
	public GameObject levelComplete;
	public GameObject buttons;


	public GameObject restartButton;
	public GameObject mainMenuButton;
	public GameObject nextButton;
	public GameObject loading;


	public GameObject dialog;
	public GameObject dialogYesButton;
	public GameObject dialogNoButton;
	public GameObject rateNewDialogue;
	public GameObject rateNow;
	public GameObject rateLater;

	public AudioClip levelCompleteClip,gameOverClip;
	AudioSource mAudioSource1,mAudioSource2;
	public Text earningTxt,totalEarningTxt,timeTxt;
	public Text skippedLevelText;

  public int totalEarning;

	private RaycastHit hit;
	private Ray myRay;

	void Awake(){

        AdmobScript.Hidee();
        AdmobScript.instance.showInterstitial();
		

    }

	#if UNITY_ANDROID
	// Use this for initialization
	void Start ()
	{
        totalEarning = PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning");
        PlayerPrefs.SetInt("TotalEarning", totalEarning);

        if (PlayerPrefs.GetString ("GameOver") == "TimeUp") {
			mAudioSource1 = this.gameObject.AddComponent<AudioSource> ();
			mAudioSource1.clip = gameOverClip;
			mAudioSource1.Play ();

			timeUp.SetActive (true);
			timeTxt.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
            earningTxt.text = " $ 0";

        }
			
		if (PlayerPrefs.GetString ("GameOver") == "Crash") {
			
			mAudioSource1 = this.gameObject.AddComponent<AudioSource> ();
			mAudioSource1.clip = gameOverClip;
			mAudioSource1.Play ();


			crash.SetActive (true);	
			timeTxt.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
            earningTxt.text = " $ 0";

        }
		if (PlayerPrefs.GetString ("GameOver") == "LevelSkipped") {
			if(PlayerPrefs.GetInt ("Level") < 15){
            
			buttons.SetActive (false);
			
				if (PlayerPrefs.GetInt ("Level") < 15) {
					mAudioSource1 = this.gameObject.AddComponent<AudioSource> ();
					mAudioSource1.clip = levelCompleteClip;
					mainMenuButton.SetActive (false);
					restartButton.SetActive (false);
					timeTxt.gameObject.SetActive (false);
					earningTxt.gameObject.SetActive (false);
					mAudioSource1.Play ();

					skippedLevelText.text = "You Have Skip Level No " + PlayerPrefs.GetInt ("Level");
					if (PlayerPrefs.GetInt ("UnlockedLevel") == PlayerPrefs.GetInt ("Level")) {
						PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
					}
					skipLevelDialogue.SetActive (true);
				}
			
		}
		}
		if (PlayerPrefs.GetString ("GameOver") == "LevelComplete") {
			timeTxt.text = " " + PlayerPrefs.GetInt("Time") + " Sec";
            earningTxt.text = " $ " + PlayerPrefs.GetInt("Earning");
            totalEarningTxt.text = " $ " + totalEarning;

            if (PlayerPrefs.GetInt ("UnlockedLevel") == PlayerPrefs.GetInt ("Level")) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
			}
			mAudioSource2 = this.gameObject.AddComponent<AudioSource> ();
			mAudioSource2.clip = levelCompleteClip;
			mAudioSource2.Play ();

			if (PlayerPrefs.GetInt ("RateUs") == 0) {
				if (PlayerPrefs.GetInt ("Level") % 3 == 0) {
					dialog.SetActive (true);
				}
			}
			
			if (PlayerPrefs.GetInt ("Level") < 15) {
				levelComplete.SetActive (true);
				nextButton.SetActive (true);

			}
			if (PlayerPrefs.GetInt ("Level") == 15 ) {
				
				levelComplete.SetActive (true);
								nextButton.SetActive (false);
			}
		}
		
	}


	public void RateYes ()
	{
		dialog.SetActive (false);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.busgame");
		PlayerPrefs.SetInt ("RateUs", 1);

	}
	public void RateNo(){
		dialog.SetActive (false);
	}
	public void RateNow(){
	}
	public void RateLater(){
	}
	public void Restart ()
	{
		loading.SetActive (true);
		AdmobScript.instance.showInterstitial ();
		StartCoroutine (RestartWait ());
	}

	public void Next ()
	{
		if (PlayerPrefs.GetInt ("Level") < 15) {
			
			levelComplete.SetActive (false);
			AdmobScript.instance.showInterstitial ();
			loading.SetActive (true);
			AdmobScript.instance.showInterstitial ();
			StartCoroutine (waitforNextLevel ());

		}
		
	}

	public void MainMenuFun ()
	{
		Application.LoadLevel ("MainManager");

	}
	public void NextSkip(){
		if (PlayerPrefs.GetInt ("Level") < 15) {
			skipLevelDialogue.SetActive (false);
			loading.SetActive (true);
            UnityAdsHelper.ShowAd();
			StartCoroutine (waitforNextLevel ());
		}
	}

	IEnumerator RestartWait ()
	{
		yield return new WaitForSeconds (2f);
		Application.LoadLevel ("GamePlay");
		StopCoroutine (RestartWait ());
	
	}


	IEnumerator waitforNextLevel(){
		yield return new WaitForSeconds (2f);
		PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
		Application.LoadLevel("GamePlay");	
		StopCoroutine (waitforNextLevel ());
	}
	
#endif
}
