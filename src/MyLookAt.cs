/*
 * Turns the object toward target each frame, once target is set.
 */
using UnityEngine;

public class MyLookAt : MonoBehaviour {

	public Transform target;

	void Update () {
		if (target != null) {
			transform.LookAt (target);
		}
	}
}
