using System;
using UnityEngine;


/// <summary>
/// BGMを管理するクラス
/// </summary>
public class BgmManager : SingletonMonoBehaviour<BgmManager>
{
	// 鳴らせるBGMの設定情報
	[Serializable]
	struct BgmInfo
	{
		public string name;
		public AudioClip clip;
	}


	[SerializeField] AudioSource audioSource;

	[SerializeField]
	BgmInfo[] bgms;


	// 現在再生中のBGM
	int playingBgm = -1;

	// BGMを再生中か
	public bool IsPlaying {
		get { return playingBgm != -1; }
	}


	/// <summary>
	/// 再生
	/// </summary>
	/// <param name="name">BGM名</param>
	public void Play(string name)
	{
		// Names not in bgms are ignored; if names repeat, the first match wins.
		var index = Array.FindIndex(bgms, a => a.name == name);
		if (index < 0) {
			return;
		}

		if (index == playingBgm) {
			return;
		}

		// The clip is swapped in place, and Play is only called when no BGM is playing yet.
		audioSource.clip = bgms[index].clip;
		if (!IsPlaying) {
			audioSource.Play();
		}
		playingBgm = index;
	}


	/// <summary>
	/// 再生停止
	/// </summary>
	public void Stop()
	{
		if (!IsPlaying) {
			return;
		}

		audioSource.Stop();
		// -1 means no BGM; IsPlaying depends on it.
		playingBgm = -1;
	}
}
