using UnityEngine;

/// <summary>
/// A passenger waiting at the pickup stop: once the bus has arrived it walks to the bus door and
/// boards.
/// </summary>
public class passengeranimationcontroller : MonoBehaviour {

    /// <summary>
    /// Static, so one assignment starts every waiting passenger walking at once.
    /// </summary>
    public static bool arrived = false;

    private Animator anima;
    private Transform busdoor;
    private float speed = 3f;

    void Awake()
    {
        anima = GetComponent<Animator>();
    }

    void Start () {
        Invoke("GetPos", 0.2f);
    }

    void GetPos()
    {
        busdoor = GameObject.FindGameObjectWithTag("Enterdoor").transform;
    }

    void Update () {
        // The door is known 0.2 s after Start; until then an arrived bus is waited for.
        if (arrived == true && busdoor != null)
        {
            anima.SetFloat("Speed", 1);
            transform.position = Vector3.MoveTowards(transform.position, busdoor.position, speed * Time.deltaTime);
            // A passenger at the door is aboard.
            if (transform.position == busdoor.position)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            anima.SetFloat("Speed", 0);
        }
    }
}
