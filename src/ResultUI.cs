using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ResultUI : MonoBehaviour {

	[SerializeField]private string format;
	[SerializeField]private Text text;
	private bool toTitle;	// Returning to the title

	// Update is called once per frame
	void Update () {
		// The format receives the delivered count as argument {0}.
		text.text = string.Format(format, CommonData.Instance.givenGifts);
		// Only the first Enter press starts the coroutine; later ones are ignored until the title shows.
		if (!toTitle && Input.GetKeyDown(KeyCode.Return)) {	//Enterでタイトルに戻る
			toTitle = true;
			StartCoroutine(ToTitleCoroutine());
		}
	}
	//- End Update. 

	//-------------------------------
	//  タイトルへ
	//-------------------------------
	IEnumerator ToTitleCoroutine() {
		UIManager.Instance.Fade(1, 3);
		// Waits a second beyond the 3 second fade so the screen is fully black before the scene
		// change.
		yield return new WaitForSeconds(4);
		// Reset before ShowTitle hides this object, which stops the coroutine.
		toTitle = false;
		SceneChanger.Instance.ShowTitle();
		UIManager.Instance.Fade(0, 1);
		yield return new WaitForSeconds(1);
	}



}
