/*
 * Animates a spawned time-change label: Start resets its local position and scale, then drifts it
 * downward while every listed text fades out over two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChangeTimeEffect : MonoBehaviour {
	private const float Duration = 2.0f;


	[SerializeField]private Text[] texts;
	[SerializeField]private Text timeText;

	private int showTime;


	public void SetTime(int time) {
		timeText.text = UIManager.GetTimeString(time);
	}

	void Start () {
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		
		// SetRelative makes the target an offset of one unit down from the current position, not
		// the world point.
		transform
			.DOMove(new Vector3(0.0f, -1.0f, 0.0f), Duration)
			.SetRelative()
			.SetEase(Ease.Linear);
		
		foreach(var text in texts) {
			text.DOFade(0.0f, Duration);
		}
	}
}
