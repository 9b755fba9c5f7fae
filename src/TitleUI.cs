/*
 * Title screen: after initDisableTime seconds it polls each frame until Enter is held, then plays
 * the decide sound if set, fades to opaque and starts the game.
 */
using UnityEngine;
using System.Collections;

public class TitleUI : MonoBehaviour {

	[SerializeField]private AudioClip decide;
	[SerializeField]private float initDisableTime = 1.0f;	//最初は決定ボタンを無効化する

	//-------------------------------
	//  初期化
	//-------------------------------
	IEnumerator Start() {
		yield return new WaitForSeconds(initDisableTime);

		//Enterで開始
		while(!Input.GetKey(KeyCode.Return))
			yield return new WaitForEndOfFrame();
		StartCoroutine(ToOpening());
	}
	//- End Start.
	
	//-------------------------------
	//  オープニングへ移行
	//-------------------------------
	IEnumerator ToOpening() {
		if (decide != null) {
			SoundManager.Instance.Play(decide);
		}
		UIManager.Instance.Fade(1, 3);
		// Waiting four seconds lets the three-second fade finish before the game begins.
		yield return new WaitForSeconds(4);
		SceneChanger.Instance.BeginGame();
	}
}
