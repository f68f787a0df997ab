/*
 * Moves the attached NavMeshAgent to wherever a left click through the main camera hits a
 * collider.
 */
using UnityEngine;

public class MyNPCScript : MonoBehaviour 
{
	private NavMeshAgent agent;
	
	// Use this for initialization
	void Start() 
	{
		agent = GetComponent<NavMeshAgent>();
	}
	
	void Update () 
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Clicks that hit nothing within 300 units are ignored.
			if (Physics.Raycast(ray, out hit, 300)) 
			{
				Debug.Log(hit.point);
				agent.SetDestination(hit.point);
			}
		}
	}
}
