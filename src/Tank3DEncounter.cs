/*
 * Reports this object's Id through a static event whenever a collider tagged PlayerTank enters its
 * trigger.
 */
using UnityEngine;
using System;

public class Tank3DEncounter : MonoBehaviour {
    
    public int Id;
	
    /// <summary>
    /// Static, so one subscriber hears from every encounter object, and the Id argument tells them
    /// apart.
    /// </summary>
    public static Action<int> OnTankEncounter;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("PlayerTank"))
        {
            // When nobody has subscribed, the encounter is ignored.
            if (OnTankEncounter != null)
            {
                OnTankEncounter(Id);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        
    }

    void OnTriggerStay(Collider other)
    {
     
    }
}
