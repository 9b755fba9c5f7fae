/*
 * Moves the player to named warp points set in the inspector. Start reads SceneChanger's pending
 * WarpPoint and, if one is set, warps instantly. Warp can also be called with fading, which fades
 * out, moves the player, pauses, then fades back in. Names with no match are ignored.
 */
using UnityEngine;
using System.Collections;

public class WarpManager : MonoBehaviour {

	//-------------------------------
	//  定数 / static
	//-------------------------------
	private const float FadeDuration = 0.75f;
	/// <summary>
	/// With fading, a warp takes 0.75 + 0.5 + 0.75 = 2 seconds.
	/// </summary>
	private const float WaitDuration = 0.5f;


	//-------------------------------
	//  非公開変数
	//-------------------------------
	[SerializeField]private Transform player;
	[SerializeField]private WarpInfo[] warpPoints;

	//-------------------------------
	//  初期化
	//-------------------------------
	void Start () {
		//シーン切替時データの取得
		string warpPoint = SceneChanger.Instance.WarpPoint;
		if (string.IsNullOrEmpty(warpPoint)) return;
		Warp(warpPoint, false);
	}
	//- End Start.

	//-------------------------------
	//  ワープ指示
	//-------------------------------
	public void Warp(string warpPoint, bool fade) {
		StartCoroutine(WarpCoroutine(warpPoint, fade));
	}

	//-------------------------------
	//  ワープ処理
	//-------------------------------
	private IEnumerator WarpCoroutine(string warpPoint, bool fade) {
		// Matches by exact name; if names repeat, the first entry wins.
		int index = System.Array.FindIndex(warpPoints, a => a.name == warpPoint);
		if (index < 0) yield break;

		if (!fade) {
			player.position = warpPoints[index].point.position;
		}
		else {
			//フェードアウト
			WaitForSeconds fadeWait = new WaitForSeconds(FadeDuration);
			UIManager.Instance.Fade(1.0f, FadeDuration);
			// The same WaitForSeconds instance is yielded again for the fade-in, since it holds
			// only the duration.
			yield return fadeWait;

			//移動
			player.position = warpPoints[index].point.position;
			//少し待って
			yield return new WaitForSeconds(WaitDuration);

			//フェードイン
			UIManager.Instance.Fade(0.0f, FadeDuration);
			yield return fadeWait;
		}
	}
	//- End WarpCoroutine.


	//-------------------------------
	//  内部構造体
	//-------------------------------
	[System.Serializable]
	private struct WarpInfo {
		public string name;
		public Transform point;
	}

}
