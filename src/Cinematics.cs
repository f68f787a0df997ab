using UnityEngine;
using System.Collections.Generic;

public class Cinematics : MonoBehaviour
{
    public GameObject instantiatePoint;
    DestroyTankCinematics[] dtc;
    public Camera cam;

    public GameObject CinematicsObject,TankCamera,Radar;

    public GameObject[] Tanks;

    // Use this for initialization
    void Start()
    {
        // Jets are spawned before the scripted tank deaths are started.
        fireAircraft();
        dtc = FindObjectsOfType<DestroyTankCinematics>();

        foreach (DestroyTankCinematics d in dtc)
        {
            d.destroyTank();
        }

        // Hands control to the tank camera and radar after 18 seconds.
        Invoke("startGameplay", 18f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void fireAircraft()
    {
        GameObject missle;
        float airHeight = 40f;

        List<GameObject> Tanks1 = new List<GameObject>(Tanks);
        // Nearest first, measured from this object. Only the three closest tanks get a jet.
        Tanks1.Sort(delegate(GameObject p1, GameObject p2)
        {
            return Vector3.Distance(p1.transform.position, transform.position).CompareTo(Vector3.Distance(p2.transform.position, transform.position));
        });


        // Each jet spawns 100 units behind instantiatePoint's forward axis and 40 units up. The
        // second and third jets get random offsets so the three don't overlap.
        if (Tanks1.Count > 0)
        {
            missle = Instantiate(Resources.Load("Prefabs/Jet"), transform.position + instantiatePoint.transform.forward * -100 + (Vector3.up * airHeight), transform.rotation) as GameObject;
            missle.GetComponent<AirStrikeJet>().targetShip = Tanks1[0];
            missle.GetComponent<AirStrikeJet>().Damage = 40f;
            // Parented beside this object, not under it.
            missle.transform.parent = gameObject.transform.parent;
            missle.GetComponent<AirStrikeJet>().isCinematics = true;
        }

        if (Tanks1.Count > 1)
        {
            missle = Instantiate(Resources.Load("Prefabs/Jet"), transform.position + instantiatePoint.transform.forward * (-100 + Random.Range(-10, -20)) + (Vector3.up * (airHeight + Random.Range(10, 20))) + (Vector3.right * Random.Range(10, 20)), transform.rotation) as GameObject;
            missle.GetComponent<AirStrikeJet>().targetShip = Tanks1[1];
            missle.GetComponent<AirStrikeJet>().Damage = 40f;
            missle.transform.parent = gameObject.transform.parent;
            missle.GetComponent<AirStrikeJet>().isCinematics = true;
        }

        if (Tanks1.Count > 2)
        {
            missle = Instantiate(Resources.Load("Prefabs/Jet"), transform.position + instantiatePoint.transform.forward * (-100 + Random.Range(-10, -20)) + (Vector3.up * (airHeight + Random.Range(-10, -20))) + (Vector3.right * Random.Range(-10, -20)), transform.rotation) as GameObject;
            missle.GetComponent<AirStrikeJet>().targetShip = Tanks1[2];
            missle.GetComponent<AirStrikeJet>().Damage = 40f;
            missle.transform.parent = gameObject.transform.parent;
            missle.GetComponent<AirStrikeJet>().isCinematics = true;
        }

        
    }

    public void startGameplay()
    {
        // The cinematic object is turned off here, so nothing under it runs after the handover.
        TankCamera.GetComponent<Camera>().enabled = true;
        CinematicsObject.SetActive(false);
        Radar.GetComponent<Radar>().enabled = true;
    }
}
