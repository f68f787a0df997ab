// Stand-in for Standard Assets' SmoothFollow camera script: the game only finds it and reads its transform.
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
}
