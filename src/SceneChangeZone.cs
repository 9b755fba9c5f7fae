/*
 * When a Player-tagged collider enters and the game is not over, asks the scene changer to switch
 * to nextScene, passing warpPoint along.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// シーン移動用のゾーンクラス
/// </summary>
public class SceneChangeZone : MonoBehaviour
{
	[SerializeField] string nextScene;
	[SerializeField] string warpPoint;


	void OnTriggerEnter(Collider col)
	{
		// プレイヤー以外のシーン移動は処理を抜ける
		if (col.tag != "Player") {
			return;
		}

		// ゲーム終了後にシーンを移動できないように処理を抜ける
		if (CommonData.Instance.isGameOver) {
			return;
		}

		SceneChanger.Instance.ChangeField(nextScene, warpPoint);
	}
}
