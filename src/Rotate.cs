/*
 * Spins the object each frame by angleSpeed degrees per second around each local axis.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	[SerializeField]private Vector3 angleSpeed;

	void Update () {
		//回転
		Vector3 ea = transform.localRotation.eulerAngles;
		ea += angleSpeed * Time.deltaTime;
		transform.localRotation = Quaternion.Euler(ea);
	}
	//- End Update.
	
	
}
