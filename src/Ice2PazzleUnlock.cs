/*
 * At Start, stays active only if ice2PazzleCleared is set in CommonData.
 */
using UnityEngine;

public class Ice2PazzleUnlock : MonoBehaviour {

	void Start () {
		gameObject.SetActive(CommonData.Instance.ice2PazzleCleared);
	}
	//- End Start.

}
