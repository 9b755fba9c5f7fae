using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// シーンを切り替えるクラス
/// </summary>
public class SceneChanger : SingletonMonoBehaviour<SceneChanger>
{
	const float FadeDuration = 1.0f; // フェードにかかる時間
	[SerializeField] string initialFieldScene; // ゲームのメインシーン名
	[SerializeField] string titleScene; // タイトルのシーン名


	string currentFieldScene; // 現在のシーン名


	/// <summary>
	/// ワープポイント名
	/// </summary>
	public string WarpPoint {
		get; private set;
	}


	/// <summary>
	/// フィールド切り替え
	/// </summary>
	/// <param name="sceneName">シーン名</param>
	/// <param name="warpPoint">ワープポイント</param>
	public void ChangeField(string sceneName, string warpPoint = "")
	{
		// The coroutine runs up to its first yield before WarpPoint is set; an additive load only
		// takes effect next frame.
		StartCoroutine(ChangeFieldCoroutine(sceneName));
		WarpPoint = warpPoint;
	}


	/// <summary>
	/// 現在のシーンを破棄する
	/// </summary>
	public void DestroyField()
	{
		SceneManager.UnloadScene(currentFieldScene);
		currentFieldScene = null; // The next game's first field then loads without a fade-out.
	}


	/// <summary>
	/// ゲーム開始
	/// </summary>
	public void BeginGame()
	{
		CommonData.Instance.InitGameData();
		ChangeField(initialFieldScene);
		// Data is reset before the first field loads, so the field reads fresh values.
		SceneManager.UnloadScene(titleScene);
		UIManager.Instance.ShowGame = true;
		UIManager.Instance.ShowResult = false;
	}


	/// <summary>
	/// ゲームタイトル表示
	/// </summary>
	public void ShowTitle()
	{
		UIManager.Instance.ShowGame = false;
		UIManager.Instance.ShowResult = false;
		SceneManager.LoadScene(titleScene, LoadSceneMode.Additive);
	}


	void Start()
	{
		// The title is loaded on top of the scenes that are already open.
		SceneManager.LoadScene(titleScene, LoadSceneMode.Additive);
	}


	// シーンを切り替えるコルーチン
	IEnumerator ChangeFieldCoroutine(string sceneName)
	{
		var fadeWait = new WaitForSeconds(FadeDuration);

		// The first load has no field to unload, so it skips the fade-out.
		if (!string.IsNullOrEmpty(currentFieldScene)) {
			UIManager.Instance.Fade(1.0f, FadeDuration);
			yield return fadeWait;
			SceneManager.UnloadScene(currentFieldScene);
		}

		SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
		// Recorded so the next change and DestroyField know which scene to unload.
		currentFieldScene = sceneName;
		UIManager.Instance.Fade(0f, FadeDuration);
		yield return fadeWait;
	}
}
