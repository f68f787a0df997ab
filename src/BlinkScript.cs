/*
 * Moves the object down to a shared warning-disc height when it starts, and toggles its renderer
 * on and off for as long as the blink coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class BlinkScript : MonoBehaviour {
    public float BlinkTime;    
    /// <summary>
    /// Static, so every BlinkScript reads the same height, and a change made before an object's
    /// Start also affects that object.
    /// </summary>
    public static float WarningDiscHeight = -0.1f;
	// Use this for initialization
	void Start () {
        // Only Y is pinned; X and Z keep whatever position the object already had.
        transform.position = new Vector3(transform.position.x, WarningDiscHeight, transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        StartCoroutine("StartBlinking");
    }

    void OnDisable()
    {
        
    }

    IEnumerator StartBlinking()
    {
        while (true)
        {
            yield return new WaitForSeconds(BlinkTime);
            // Each toggle waits BlinkTime, so one full on-off cycle takes twice BlinkTime, e.g.
            // 0.5 gives one second.
            renderer.enabled = !renderer.enabled;
        }
    }
}
