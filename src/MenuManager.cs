using UnityEngine;
using System.Collections;


public class MenuManager : MonoBehaviour
{
#if UNITY_ANDROID
  
	public GameObject settingsDialogue;


	public GameObject buttons;
    
    public GameObject tilt;
    public GameObject steering;
    
	public GameObject soundOff;
    public GameObject soundOn;
    
	public GameObject loading;
    public GameObject lowimage, mediumimage,highimage;
    public GameObject quade;
    public GameObject garage;
    public GameObject busmenu;
    public GameObject buses;
    public GameObject splash;
    public GameObject mainMenuPanel;
    public GameObject vehicleSelectionPanel;
    public GameObject mainMenuScript;
    public GameObject levelSelectionScript;
    public GameObject vehicleSelectionScript;

	public AudioClip click;

	void Awake(){
		
		AdmobScript.BannerTL();
	}

	void Start(){
        
        if (PlayerPrefs.GetInt ("quality") == 0) {
			
			lowimage.SetActive (true);
			mediumimage.SetActive (false);
			highimage.SetActive (false);
			QualitySettings.SetQualityLevel (2);
		}
		
		if (PlayerPrefs.GetInt ("quality") == 1) {
			mediumimage.SetActive (true);
			lowimage.SetActive (false);
			highimage.SetActive (false);
			QualitySettings.SetQualityLevel (3);
		}
		
		if (PlayerPrefs.GetInt ("quality") == 2) {
			highimage.SetActive (true);
			lowimage.SetActive (false);
			mediumimage.SetActive (false);
			QualitySettings.SetQualityLevel (5);
		}
		
		
		
		
		if (PlayerPrefs.GetInt ("Controls") == 0) {
			steering.SetActive (true);
			tilt.SetActive (false);
			buttons.SetActive (false);

		}
		if (PlayerPrefs.GetInt ("Controls") == 1) {
			steering.SetActive (false);
			tilt.SetActive (true);
			buttons.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Controls") == 2) {
			steering.SetActive (false);
			tilt.SetActive (false);
			buttons.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			AudioListener.volume = 1f;
			soundOn.SetActive (false);
			soundOff.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			AudioListener.volume = 0f;
			soundOn.SetActive (true);
			soundOff.SetActive (false);
		}
		
 
	}







	void PlayClickSound ()
	{
		gameObject.GetComponent<AudioSource> ().PlayOneShot (click);
	}
	public void Settings ()
	{
		PlayClickSound ();
		settingsDialogue.SetActive (true);
	}
    
	public void Cross ()
	{
		PlayClickSound ();
		settingsDialogue.SetActive (false);
	}

	public void SteeringFun()
	{
		PlayerPrefs.SetInt ("Controls", 0);
		steering.SetActive (true);
		tilt.SetActive(false);
        buttons.SetActive(false);
		PlayClickSound ();
	}

    public void TiltFun()
    {
		PlayerPrefs.SetInt ("Controls", 1);
        steering.SetActive(false);
        tilt.SetActive(true);
        buttons.SetActive(false);
		PlayClickSound ();
    }

    public void ButtonsFun()
    {
		PlayerPrefs.SetInt ("Controls", 2);
        steering.SetActive(false);
        tilt.SetActive(false);
        buttons.SetActive(true);
		PlayClickSound ();
    }

	public void SoundOnFun()
	{
		PlayerPrefs.SetInt ("Sound", 1);
		AudioListener.volume = 0f;
        soundOn.SetActive(true);
		soundOff.SetActive(false);
		PlayClickSound ();

	}

	public void SoundOffFun()
	{
		PlayerPrefs.SetInt ("Sound", 0);
		AudioListener.volume = 1f;
		soundOn.SetActive(false);
        soundOff.SetActive(true);
		PlayClickSound ();
	}

	public void ExitDialogYesButton ()
	{
		Application.Quit ();
	}

	public void PlayButton ()
	{
		loading.SetActive (true);
		PlayClickSound ();
		AdmobScript.instance.showInterstitial ();
		StartCoroutine (wait ());
	}

	public void MoreAppsButton ()
	{
		PlayClickSound ();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

	public void RateUs ()
	{
		PlayClickSound ();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.busgame");

    }
    public void QualityHigh(){
        PlayerPrefs.SetInt ("quality", 2);
        highimage.SetActive(true);
        lowimage.SetActive(false);
        mediumimage.SetActive(false);
        PlayClickSound ();
        QualitySettings.SetQualityLevel(5);
    }

    public void QualityMedium(){
        PlayerPrefs.SetInt ("quality", 1);
        mediumimage.SetActive(true);
        lowimage.SetActive(false);
        highimage.SetActive(false);
        PlayClickSound ();
        QualitySettings.SetQualityLevel(3);
    }

    public void QualityLow(){
        PlayerPrefs.SetInt ("quality", 0);
        lowimage.SetActive(true);
        mediumimage.SetActive(false);
        highimage.SetActive(false);
        PlayClickSound ();
        QualitySettings.SetQualityLevel(2);
    }

	IEnumerator wait ()
	{
		yield return new WaitForSeconds (2f);
        mainMenuScript.SetActive(false);
        garage.SetActive(true);
        buses.SetActive(true);
        vehicleSelectionScript.SetActive(true);
        vehicleSelectionPanel.SetActive(true);
        levelSelectionScript.SetActive(false);
        mainMenuPanel.SetActive(false);
        
		loading.SetActive (false);
		StopCoroutine ("wait");
	}
#endif

}
