using UnityEngine;
using System.Collections;

public class DestroyTankCinematics : MonoBehaviour
{

    public Renderer[] toBlackenOnDeath;         // an array of renderers whose affected materials will be affected
    public Color deadColor;                     // The color of the object after being destroyed

    public GameObject gun;
    public GameObject turret;

    public Vector3 forceVectorGun, forceVectorTurret;
    GameObject smoke;

    public GameObject SmokeEffect;
    public float destroyAfterTime;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void destroyTank()
    {

        StartCoroutine("destroyTankCoroutine");

    }

    /// <summary>
    /// All wrecking waits destroyAfterTime, so each tank can die at a different moment.
    /// </summary>
    public IEnumerator destroyTankCoroutine()
    {

        yield return new WaitForSeconds(destroyAfterTime);

        // Remove (destroy) the AI
        Destroy(transform.FindChild("AIController").gameObject);

        // Destroy the NavMesh agent to prevent "chassis going backwards" bugs at the end...
        NavMeshAgent agent = this.GetComponent<NavMeshAgent>();
        // Destroy takes effect at the end of the frame, so the agent can still have its speed
        // zeroed on the next line.
        Destroy(agent);
        agent.speed = 0f;

        // Turn all materials to black
        for (int i = 0; i < toBlackenOnDeath.Length; i++)
        {
            // Each entry in the materials array gets the dead color.
            for (int index = 0; index < toBlackenOnDeath[i].materials.Length; index++)
            {
                toBlackenOnDeath[i].materials[index].color = deadColor;
            }
        }

        var MinX = -10;
        var MaxX = 10;

        var MinZ = -10;
        var MaxZ = 10;

        // The Rigidbody check means the gun gets a body and collider only once.
        if (gun != null && gun.GetComponent<Rigidbody>() == null)
        {
            gun.AddComponent<Rigidbody>();
            gun.AddComponent<BoxCollider>();
            // Random horizontal impulse, integer -10 to 9 on x and z. The y value set in the
            // inspector is kept.
            forceVectorGun.Set(Random.Range(MinX, MaxX), forceVectorGun.y, Random.Range(MinZ, MaxZ));
            gun.rigidbody.AddForce(forceVectorGun, ForceMode.Impulse);
        }

        if (turret != null && turret.GetComponent<Rigidbody>() == null)
        {
            turret.AddComponent<Rigidbody>();
            turret.AddComponent<BoxCollider>();
            forceVectorTurret.Set(Random.Range(MinX, MaxX), forceVectorTurret.y, Random.Range(MinZ, MaxZ));
            turret.rigidbody.AddForce(forceVectorTurret, ForceMode.Impulse);
        }

        // One smoke effect is left at the wreck's position.
        smoke = Instantiate(SmokeEffect, transform.position, transform.rotation) as GameObject;
    }
}
