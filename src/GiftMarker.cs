/*
 * Delivery spot for one gift key: removed at Start unless GiftExists reports the key; a player
 * holding a gift turns one held gift into a given one, marks the key picked up, then it removes
 * itself.
 */
using UnityEngine;

public class GiftMarker : MonoBehaviour {
	
	[SerializeField]private AudioClip sound;
	[SerializeField]private string giftKey = "Town1_1";
	
	
	
	void Start () {
		if (!CommonData.Instance.GiftExists(giftKey)) {
			Destroy(gameObject);
		}
	}
	//- End Start.

	
	//-------------------------------
	//  Trigger
	//-------------------------------
	void OnTriggerEnter(Collider col) {
		if (col.tag != "Player") return;
		if (CommonData.Instance.hasGifts <= 0) return;
		
		CommonData.Instance.hasGifts -= 1;
		CommonData.Instance.givenGifts += 1;
		CommonData.Instance.PickUpGift(giftKey);
		
		SoundManager.Instance.Play(sound);
		Destroy(gameObject);
	}
	//- End OnTriggerEnter.
}
