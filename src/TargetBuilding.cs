/*
 * Plays a building's destruction when DestroyBuilding is called: a coroutine spawns three
 * explosions one second apart, then blackens the renderer's materials and spawns smoke near the
 * top.
 */
using UnityEngine;
using System.Collections;

public class TargetBuilding : MonoBehaviour {


	public float TargetInLevel;
	public GameObject _Explosion,_Smoke;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DestroyBuilding()
	{
		StartCoroutine ("DestroyEffect");
	}



	IEnumerator DestroyEffect()
	{
		for(int i =0;i<3;i++)
		{
			// The offset is half the collider's x size on every axis, so a size.x of 10 puts each
			// explosion at +5, +5, +5.
			Instantiate (this._Explosion, transform.position+ Vector3.one* GetComponent<BoxCollider>().size.x/2,Quaternion.identity);
			yield return new WaitForSeconds(1f);
		}
		Renderer rend = GetComponent<Renderer> ();
		foreach(Material material in rend.materials)
		{
			material.color = Color.black;
		}
		Instantiate (this._Smoke, transform.position + Vector3.up* GetComponent<BoxCollider>().size.y/2 +new Vector3(Random.Range(0,3),0,Random.Range(0,3)),Quaternion.identity);

	}

}
