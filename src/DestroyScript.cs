/*
 * Destroys its own GameObject timeOut seconds after Awake, optionally detaching children first.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour {

    private bool detachChildren;
    public float timeOut = 1.0f;

    void Awake()
    {
        // The delay uses timeOut as it is at Awake.
        Invoke("DestroyNow", timeOut);
    }

    void DestroyNow()
    {
        if (detachChildren)
        {
            transform.DetachChildren();
        }
        DestroyObject(gameObject);
    }
}
