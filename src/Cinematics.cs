/*
 * Runs an opening cutscene. On Start it sends up to three jets from the Jet prefab at the entries
 * of Tanks nearest this object, starts the destruction sequence on each active
 * DestroyTankCinematics, and after eighteen seconds switches to gameplay. Switching enables the
 * tank camera and the radar and hides the cinematic object.
 */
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
        fireAircraft();
        dtc = FindObjectsOfType<DestroyTankCinematics>();

        foreach (DestroyTankCinematics d in dtc)
        {
            d.destroyTank();
        }

        Invoke("startGameplay", 18f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void fireAircraft()
    {
        GameObject jet;
        float airHeight = 40f;

        List<GameObject> sortedTanks = new List<GameObject>(Tanks);
        // Sorts by distance to this object, nearest first: tanks at 30, 10 and 50 units become the
        // order 10, 30, 50.
        sortedTanks.Sort(delegate(GameObject p1, GameObject p2)
        {
            return Vector3.Distance(p1.transform.position, transform.position).CompareTo(Vector3.Distance(p2.transform.position, transform.position));
        });


        if (sortedTanks.Count > 0)
        {
            // The first jet starts 100 units behind instantiatePoint's forward direction and 40
            // up. It copies this object's rotation, although the jet re-aims itself in its own
            // Start.
            jet = Instantiate(Resources.Load("Prefabs/Jet"), transform.position + instantiatePoint.transform.forward * -100 + (Vector3.up * airHeight), transform.rotation) as GameObject;
            // These fields are set right after spawning, before the jet's Start runs, so Start
            // already sees isCinematics and delays its sound.
            jet.GetComponent<AirStrikeJet>().targetShip = sortedTanks[0];
            jet.GetComponent<AirStrikeJet>().Damage = 40f;
            jet.transform.parent = gameObject.transform.parent;
            jet.GetComponent<AirStrikeJet>().isCinematics = true;
        }

        if (sortedTanks.Count > 1)
        {
            // The second jet gets random extra offsets of about 10 to 20 units: further back,
            // higher and to the right, so the jets do not overlap.
            jet = Instantiate(Resources.Load("Prefabs/Jet"), transform.position + instantiatePoint.transform.forward * (-100 + Random.Range(-10, -20)) + (Vector3.up * (airHeight + Random.Range(10, 20))) + (Vector3.right * Random.Range(10, 20)), transform.rotation) as GameObject;
            jet.GetComponent<AirStrikeJet>().targetShip = sortedTanks[1];
            jet.GetComponent<AirStrikeJet>().Damage = 40f;
            jet.transform.parent = gameObject.transform.parent;
            jet.GetComponent<AirStrikeJet>().isCinematics = true;
        }

        if (sortedTanks.Count > 2)
        {
            // The third jet is pushed back too, but lower and to the left, mirroring the second.
            jet = Instantiate(Resources.Load("Prefabs/Jet"), transform.position + instantiatePoint.transform.forward * (-100 + Random.Range(-10, -20)) + (Vector3.up * (airHeight + Random.Range(-10, -20))) + (Vector3.right * Random.Range(-10, -20)), transform.rotation) as GameObject;
            jet.GetComponent<AirStrikeJet>().targetShip = sortedTanks[2];
            jet.GetComponent<AirStrikeJet>().Damage = 40f;
            jet.transform.parent = gameObject.transform.parent;
            jet.GetComponent<AirStrikeJet>().isCinematics = true;
        }

        
    }

    /// <summary>
    /// Hands control back by turning on the tank camera and the radar and hiding the cinematic
    /// object.
    /// </summary>
    public void startGameplay()
    {
        TankCamera.GetComponent<Camera>().enabled = true;
        CinematicsObject.SetActive(false);
        Radar.GetComponent<Radar>().enabled = true;
    }
}
