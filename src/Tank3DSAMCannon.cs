/*
 * Fires rockets at the player from one of several sibling cannons in turn. Enabling a cannon
 * starts one shot: the rocket climbs, turns toward the player, marks the player's spot with a
 * warning disc, then dives. After a pause the cannon enables its siblings and disables itself, and
 * enabling each sibling starts its own shot. IsFiring lets Deactivate wait for a shot in flight to
 * end before deactivating the object.
 */
using UnityEngine;
using System.Collections;

public class Tank3DSAMCannon : MonoBehaviour
{

    public GameObject BulletPrefab;
    /// <summary>
    /// Height above the muzzle that the rocket climbs to before it turns toward the player.
    /// </summary>
    public float ShootHeight;
    public float TimeBetweenFire;
    public float LaunchSpeed;
    public float StrikeSpeed;
    public GameObject FireEffect;

    /// <summary>
    /// Found by the PlayerTank tag in Start; it stays null if no such object exists.
    /// </summary>
    private Transform Player;
    public Transform WarningDisc;
    private Transform Target;
    public GameObject Barrel;
    /// <summary>
    /// True from launch until the dive ends; DeactivateAfterFire polls it.
    /// </summary>
    public bool IsFiring;

    public GameObject temp;

    // Use this for initialization
    void Start()
    {
        temp = GameObject.FindGameObjectWithTag("PlayerTank");

        if (temp != null)
        {
            Player = temp.transform;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        StartCoroutine("FireRoutine");
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// One shot: recoil the barrel, lift the rocket ShootHeight units, aim it at the player, dive
    /// until the rocket is gone or below Y -10, then wait and, if still enabled, hand over to a
    /// sibling cannon.
    /// </summary>
    IEnumerator FireRoutine()
    {
        // The barrel drops 1 unit over 0.125 seconds, then rises back over another 0.125 seconds.
        float Recoil = 1.0f;
        float RecoilTime = 0.25f;
        IsFiring = true;
        LeanTween.moveLocalY(Barrel, Barrel.transform.localPosition.y - Recoil, RecoilTime / 2.0f).setOnComplete(() =>
        {
            LeanTween.moveLocalY(Barrel, Barrel.transform.localPosition.y + Recoil, RecoilTime / 2.0f);
        });
        // A -90 degree rotation about X points the rocket's forward axis straight up, so the climb
        // below goes up.
        var rocket = Instantiate(BulletPrefab, transform.position, Quaternion.Euler(Vector3.left * 90.0f)) as GameObject;
        var fireEffect = Instantiate(FireEffect, transform.position, Quaternion.Euler(Vector3.right * 90.0f)) as GameObject;

        Vector3 targetHeightVector = rocket.transform.position + Vector3.up * ShootHeight;
        float targetAttainedThreshold = 2;

        // RocketScript stays off during the climb and is turned back on only once the rocket has
        // turned toward the player.
        rocket.GetComponent<RocketScript>().enabled = false;

        // The climb stops within 2 units of the target point; with ShootHeight 20, that is about
        // 18 units above the muzzle.
        while ((Vector3.Distance(rocket.transform.position, targetHeightVector) > targetAttainedThreshold))
        {
            rocket.transform.Translate(rocket.transform.forward * LaunchSpeed * Time.deltaTime, Space.World);
            yield return new WaitForEndOfFrame();
        }

        rocket.transform.LookAt(Player);

        if (Player != null)
        {
            WarningDisc.gameObject.SetActive(true);
            WarningDisc.renderer.enabled = true;
            // The disc goes under the player's X and Z but keeps its own Y.
            WarningDisc.position = new Vector3(Player.transform.position.x, WarningDisc.position.y, Player.transform.position.z);
        }

        rocket.GetComponent<RocketScript>().enabled = true;

        // Ends when the rocket has been destroyed, which Unity treats as null, or when it falls
        // below Y -10.
        while (rocket != null && rocket.transform.position.y > -10)
        {
            rocket.transform.Translate(rocket.transform.forward * StrikeSpeed * Time.deltaTime, Space.World);
            yield return new WaitForEndOfFrame();
        }

        WarningDisc.gameObject.SetActive(false);
        // Cleared before the pause between shots, so a pending Deactivate can finish during that
        // wait.
        IsFiring = false;
        yield return new WaitForSeconds(TimeBetweenFire);

        // A cannon that was disabled during its shot hands over to no sibling.
        if (enabled)
        {
            EnableSiblingCannon();
        }
    }

    void EnableSiblingCannon()
    {
        // Includes this cannon, which is then skipped; with three cannons, both of the others are
        // enabled at once.
        var siblings = transform.parent.GetComponentsInChildren<Tank3DSAMCannon>();

        foreach (var sibling in siblings)
        {
            if (sibling != this)//other sibling
            {
                sibling.enabled = true;
            }
        }
        this.enabled = false;//deactivate current
    }

    public void Deactivate()
    {
        this.StartCoroutine(DeactivateAfterFire());
    }

    IEnumerator DeactivateAfterFire()
    {
        while (IsFiring)
        {
            yield return new WaitForEndOfFrame();
        }
        // Deactivating the GameObject also stops any coroutines still running on it.
        gameObject.SetActive(false);
    }
}
