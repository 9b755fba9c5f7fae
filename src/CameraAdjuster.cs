/*
 * Each frame, zeroes the main camera's yaw while keeping its pitch and roll.
 */
using UnityEngine;

public class CameraAdjuster : MonoBehaviour {

	void Update () {
		Vector3 ea = Camera.main.transform.rotation.eulerAngles;
		ea.y = 0;
		Camera.main.transform.rotation = Quaternion.Euler(ea);
	}
	//- End Update.
}
