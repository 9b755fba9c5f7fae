using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ResultUI : MonoBehaviour {

	[SerializeField]private string format;
	[SerializeField]private Text text;

	// Update is called once per frame
	void Update () {
		// The format receives the delivered count as argument {0}.
		text.text = string.Format(format, CommonData.Instance.givenGifts);
		// Each Enter press starts another coroutine while the fade is still running.
		if (Input.GetKeyDown(KeyCode.Return)) {	//Enterでタイトルに戻る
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
		SceneChanger.Instance.ShowTitle();
		UIManager.Instance.Fade(0, 1);
		yield return new WaitForSeconds(1);
	}



}
