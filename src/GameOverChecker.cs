/*
 * Each frame, once the shared remaining time is zero or less, sets game over a single time and
 * runs a coroutine that fades out, shows the result screen, unloads the field and fades back in.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// ゲーム終了判定をするクラス
/// </summary>
public class GameOverChecker : SingletonMonoBehaviour<GameOverChecker>
{
	const float FadeDuration = 3;
	const float WaitDuration = 1.0f; // ゲームオーバー時の余韻


	void Update()
	{
		// ゲームオーバーになっていれば処理を抜ける
		if (CommonData.Instance.isGameOver) {
			return;
		}

		if (CommonData.Instance.remainTime <= 0) {
			// ゲームオーバーにする
			CommonData.Instance.isGameOver = true;
			StartCoroutine(ShowGameOver());
		}
	}


	/// <summary>
	/// ゲームオーバー画面表示
	/// </summary>
	IEnumerator ShowGameOver()
	{
		UIManager.Instance.Fade(1.0f, FadeDuration);
		// Waits out the 3-second fade plus 1 second of lingering, 4 seconds in all.
		yield return new WaitForSeconds(FadeDuration + WaitDuration);
		UIManager.Instance.ShowResult = true;
		SceneChanger.Instance.DestroyField();
		UIManager.Instance.Fade(0f, FadeDuration);
		yield return new WaitForSeconds(FadeDuration);
	}
}
