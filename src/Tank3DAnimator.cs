/*
 * Reveals a row of arrows one at a time at a fixed rate, hides them all once the last has been
 * shown, and then starts again.
 */
using UnityEngine;
using System.Collections;

public class Tank3DAnimator : MonoBehaviour {

    public Transform[] Arrows;
    public int ArrowsPerSecond;
	// Use this for initialization
    void OnEnable()
    {
        HideArrows();
        // The arrows are hidden before the coroutine starts, so each cycle begins from an empty
        // row.
        StartCoroutine(AnimateArrows());
    }

    void OnDisable()
    {
        foreach (var arrow in Arrows)
        {
            if (arrow != null)
            {
                // Disabling leaves every arrow showing rather than stopping partway through the
                // sequence.
                arrow.gameObject.SetActive(true);
            }
        }
    }

    IEnumerator AnimateArrows()
    {
        int index = 0;
        while (true)
        {
            // With ArrowsPerSecond 4, a new arrow appears every 0.25 seconds.
            yield return new WaitForSeconds(1.0f / ArrowsPerSecond);
            Arrows[index++].gameObject.SetActive(true);
            // The arrow shown at the final index is hidden in the same step, along with all the
            // others.
            if (index == Arrows.Length)
            {
                index = 0;
                HideArrows();
            }
        }
    }

    void HideArrows()
    {
        foreach (var arrow in Arrows)
        {
            arrow.gameObject.SetActive(false);
        }
    }

    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
