/*
 * When a Player-tagged collider enters before game over, warps the player to warpPoint, plays the
 * warp sound, and two seconds later takes penaltyTime seconds, 30 by default, off the shared
 * remaining time and shows the penalty on screen.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// 落下スポットに落ちた時の実装をするクラス
/// </summary>
public class PenaltyZone : MonoBehaviour
{
	[SerializeField] WarpManager warpManager;
	[SerializeField] string warpPoint;
	[SerializeField] AudioClip warpSound;
	[SerializeField] int penaltyTime = 30;


	void OnTriggerEnter(Collider col)
	{
		// プレイヤー以外はワープさせない
		if (col.tag != "Player") {
			return;
		}

		// ゲーム終了後は処理を抜ける
		if (CommonData.Instance.isGameOver) {
			return;
		}

		// ワープ
		warpManager.Warp(warpPoint, true);

		// ペナルティ演出
		StartCoroutine(ShowPenaltyCoroutine(penaltyTime));
	}


	IEnumerator ShowPenaltyCoroutine(float time)
	{
		SoundManager.Instance.Play(warpSound);
		yield return new WaitForSeconds(2);

		CommonData.Instance.remainTime -= penaltyTime;
		UIManager.Instance.ShowPenalty(penaltyTime);
	}
}
