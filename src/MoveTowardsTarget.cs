/*
 * Sends this object's NavMeshAgent to Target's position once at Start, faces Target, and plays the
 * engine sound a second later.
 */
using UnityEngine;

public class MoveTowardsTarget : MonoBehaviour {

	public GameObject Target;

	private float speed;

	NavMeshAgent nma;

	public AudioSource audios;
	void Start () {
	
		nma = GetComponent<NavMeshAgent>();

		nma.SetDestination(Target.transform.position);

		transform.LookAt (Target.transform);

		Invoke("PlayTankSound",1f);
	}
	
	void Update () {

	}

	public void PlayTankSound()
	{
		audios.Play();
	}
}
