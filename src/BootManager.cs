/*
 * At game start, swaps the loaded scene for the boot scene, then loads the UI scene additively on
 * top of it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// 起動時に呼ばれるクラス
/// </summary>
public class BootManager : SingletonMonoBehaviour<BootManager>
{
	const string UiScene = "UI";
	const string BootScene = "Boot";


	[RuntimeInitializeOnLoadMethod]
	static void Init()
	{
		SceneManager.LoadScene(BootScene);
		SceneManager.LoadScene(UiScene, LoadSceneMode.Additive);
	}
}
