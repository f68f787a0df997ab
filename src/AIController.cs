/*
 * Only holds settings for calling and going for help; it defines no behaviour.
 */
using UnityEngine;

public class AIController : MonoBehaviour {
	public bool canCallForHelp;
	public float minHealthForHelp;
	public int batchId;
	public bool helperIsDifferentBatch;
	public int batchIdForHelp;
	public bool canGoForHelp;
}
