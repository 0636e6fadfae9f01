/*
 * A MonoBehaviour whose only method, Start, has an empty body.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
