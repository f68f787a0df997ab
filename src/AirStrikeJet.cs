/*
 * Flies a jet level toward targetShip and, once it is within range, arms each AirCraftExplosion
 * under that target with the jet's Damage. The engine sound starts at once, or after six seconds
 * in cinematics, and its AudioSource is disabled when sound is off.
 */
using UnityEngine;

public class AirStrikeJet : MonoBehaviour
{

    float speed = 70f;
    GameObject[] Ships;
    GameObject player;
    public GameObject targetShip;
    float distanceThreshold = 100f;

    float AircraftDamage = 40f;

    AirCraftExplosion[] StrikeEffect;

    public bool isCinematics;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("PlayerTank");
        if (!isCinematics)
        {
            GetComponent<AudioSource>().Play();
        }
        else
        {
            Invoke("PlayJetSound", 6f);
        }

        if(!PreferenceManager.getSoundStatus())
        {
            GetComponent<AudioSource>().enabled = false;
        }
        // Collected once, so explosion components added under the target later are not included.
        StrikeEffect = targetShip.GetComponentsInChildren<AirCraftExplosion>();

        // Aiming at the target's x and z with the jet's own y keeps the heading level, so forward
        // movement keeps the jet's altitude.
        transform.LookAt(new Vector3(targetShip.transform.position.x, transform.position.y, targetShip.transform.position.z));
    }

    void PlayJetSound()
    {
        GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {

        if (targetShip)
        {

            // At 70 units per second and 60 frames per second, that is about 1.17 units per frame.
            transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
            // This is a 3D distance: a jet 40 units above the target is in range once the
            // horizontal gap is about 91.7, since 91.7² + 40² ≈ 100².
            float distance = Vector3.Distance(transform.position, targetShip.transform.position);

            if (distance <= distanceThreshold)
            {
                foreach(AirCraftExplosion ace in StrikeEffect)
                {
                    // This repeats every frame while in range, but activateExplosion's own guard
                    // stops the damage from stacking.
                    ace.activateExplosion(targetShip.GetComponent<HealthController>(), Damage);
                    // A new Invoke is queued on each of these calls, so the jet is destroyed about
                    // ten seconds after it first comes within range.
                    Invoke("disableAircraft", 10f);
                }
            }
        }


    }

    public void disableAircraft()
    {
        Destroy(gameObject);
    }


    public float Damage
    {
        get { return AircraftDamage; }
        set { AircraftDamage = value; }
    }

}
