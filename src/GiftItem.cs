/*
 * On player contact, adds one held gift, lowers maxNewGifts without going below zero, plays a
 * sound and removes itself.
 */
using UnityEngine;

public class GiftItem : MonoBehaviour {

	[SerializeField]private AudioClip getSound;

	void OnTriggerEnter(Collider col) {
		if (col.tag != "Player") return;
		CommonData.Instance.hasGifts += 1;
		if (CommonData.Instance.maxNewGifts > 0) CommonData.Instance.maxNewGifts -= 1;

		SoundManager.Instance.Play(getSound);
		Destroy(gameObject);
	}
}
//- End GiftItem.
