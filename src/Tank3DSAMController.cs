using UnityEngine;

public class Tank3DSAMController : MonoBehaviour
{	
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Leaving the trigger disables every child cannon; a shot in flight finishes but hands over to
    /// no sibling. Entering enables the first cannon again, which starts a new firing cycle through
    /// OnEnable.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PlayerTank"))
        {
            foreach (var cannon in GetComponentsInChildren<Tank3DSAMCannon>())
            {
                cannon.enabled = false;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("PlayerTank"))
        {
            var cannon = GetComponentInChildren<Tank3DSAMCannon>();
            cannon.enabled = true;
        }
    }
}
