/*
 * Walks a passenger toward the object tagged Exitdoor while the shared static arrived flag is set,
 * and holds its Animator Speed at 0 otherwise. The door is looked up 0.2 seconds after Start.
 */
using UnityEngine;

public class PassengerDropController : MonoBehaviour {
	
    /// <summary>
    /// Static, so one assignment, as RayCastController makes at EndPosition, starts every passenger
    /// of this class moving at once.
    /// </summary>
    public static bool arrived = false;

    private Animator anima;
    private Transform passengerseat;
    private float speed;
    public GameObject GMobject;
    public GameManagerScript GM;

    void Awake()
    {
        anima = GetComponent<Animator>();
    }
	// Use this for initialization
	void Start () {
        Invoke("GetPos", 0.2f);
        GMobject = GameObject.FindGameObjectWithTag("GameManager");
        GM = GMobject.GetComponent<GameManagerScript>();
	}
	
    void GetPos()
    {

        passengerseat = GameObject.FindGameObjectWithTag("Exitdoor").transform;

    }
	// Update is called once per frame
	void Update () {

        if (arrived == true)
        {
            speed = 3f;
            anima.SetFloat("Speed", 1);
            transform.position = Vector3.MoveTowards(transform.position, passengerseat.transform.position, speed * Time.deltaTime);
            
        }
        else
        {
            
            anima.SetFloat("Speed", 0);
        }

	}
}
