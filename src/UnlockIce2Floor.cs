/*
 * When the player enters, sets ice2PazzleCleared in CommonData and activates the ice2Floor object.
 */
using UnityEngine;

public class UnlockIce2Floor : MonoBehaviour {

	[SerializeField]private GameObject ice2Floor;

	void OnTriggerEnter(Collider col) {
		if (col.tag != "Player") return;
		CommonData.Instance.ice2PazzleCleared = true;
		ice2Floor.SetActive(true);
	}
	//- End OnTriggerEnter.
}
