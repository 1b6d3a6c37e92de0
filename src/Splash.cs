/*
 * Initializes Unity Ads with test mode off, then loads the MainManager scene after three seconds.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.Advertisements;

public class Splash : MonoBehaviour
{
	// Use this for initialization
	void Start () {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
        StartCoroutine(splash());
	}
    IEnumerator splash()
    {
        yield return new WaitForSeconds(3f);
        Application.LoadLevel("MainManager");
        StopCoroutine(splash());
    }



}
