/*
 * Handles the bus's triggers and collisions for the level in the saved Level value. Start gathers
 * the endpark object's children, hides them and shows the one for that level. A Passenger trigger
 * points the minimap there and freezes the bus for seven seconds; EndPosition releases the
 * passengers and flags completion after three seconds; a Hurdle or Water sets
 * GameManagerScript.gameOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class RayCastController : MonoBehaviour
{
    private RaycastHit hit;
    private Ray myRay;
    public GameObject GMobject;
    public GameManagerScript GM;
    private bool isParked = false;
	public GameObject endparkobj;
	public List<GameObject> endingparking = new List<GameObject>();
	public bl_MiniMapItem minimap;
	public GameObject minimapobj;
	public int levelPrefs;

    // Use this for initialization
    void Start()
    {
		levelPrefs = PlayerPrefs.GetInt ("Level");
        GMobject = GameObject.FindGameObjectWithTag("GameManager");
        GM = GMobject.GetComponent<GameManagerScript>();

		endparkobj = GameObject.FindGameObjectWithTag("endpark");
		minimap = minimapobj.GetComponent<bl_MiniMapItem> ();

		for (int i = 0; i < endparkobj.transform.childCount; i++) {
			endingparking.Add(endparkobj.transform.GetChild (i).gameObject);
			endingparking [i].SetActive(false);
		}

		// Level is 1-based, so Level 3 shows child index 2; Level must lie between 1 and the child
		// count.
		endingparking[levelPrefs-1].SetActive(true);


    }



  
    void OnTriggerEnter(Collider other)
    {
		
		if (other.tag == "Passenger") {
			minimap.Target = endingparking [levelPrefs - 1].transform;
			print ("IN");
			// Turning off the collider keeps the same passenger from firing this trigger again.
			other.GetComponent<BoxCollider> ().enabled = false;

			passengeranimationcontroller.arrived = true;
			GetComponent<Rigidbody> ().isKinematic = true;
			StartCoroutine (busStart ());	
		}



        if (other.tag == "EndPosition")
        {

            PassengerDropController.arrived = true;
            for (int i = 0; i < GM.passengerpoint.Count; i++)
            {
                // Each point is detached from its parent and hidden, then only the one for this
                // level is shown again.
                GM.passengerpoint[i].transform.parent = null;
                GM.passengerpoint[i].SetActive(false);
            }
				GM.passengerpoint[levelPrefs-1].SetActive(true);
            
            print("Hit....");
            GetComponent<Rigidbody>().isKinematic = true;
            StartCoroutine(WaitforLevelComplete());
        }
    }


    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Hurdle")
        {
            // A Hurdle waits one second before game over; Water sets it at once.
            GetComponent<Rigidbody>().isKinematic = true;
            StartCoroutine(WaitforLevelFailed());
        }
        if (other.gameObject.tag == "Water")
        {
            GM.gameOver = true;
        }
       
    }



    IEnumerator WaitforLevelFailed()
    {
        yield return new WaitForSeconds(1f);
        GM.gameOver = true;
        StopCoroutine(WaitforLevelFailed());
    }

    IEnumerator WaitforLevelComplete()
    {
        yield return new WaitForSeconds(3f);
        GM.endPosition = true;
        StopCoroutine(WaitforLevelComplete());
    }


	IEnumerator busStart()
	{
		yield return new WaitForSeconds(7f);
		GetComponent<Rigidbody>().isKinematic = false;
		StopCoroutine (busStart());

	}

}
