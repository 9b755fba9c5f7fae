using UnityEngine;


/// <summary>
/// SEを鳴らすクラス
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	[SerializeField] AudioSource audioSource;


	/// <summary>
	/// SEを鳴らす
	/// </summary>
	/// <param name="clip">SEの音源</param>
	public void Play(AudioClip clip)
	{
		// PlayOneShot lets effects overlap instead of cutting each other off.
		audioSource.PlayOneShot(clip);
	}
}
