/*
 * On start, asks the shared BGM manager to play the bgmName track.
 */
using UnityEngine;


/// <summary>
/// シーンのBGMを再生するクラス
/// </summary>
public class SceneBgm : MonoBehaviour
{
	[SerializeField] string bgmName;


	void Start()
	{
		BgmManager.Instance.Play(bgmName);
	}
}
