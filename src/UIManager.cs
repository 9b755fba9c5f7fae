/*
 * Singleton HUD controller: every frame it copies remaining time, held gifts and given gifts from
 * CommonData into text fields. It also fades a panel, toggles the game and result panels, and
 * spawns a penalty effect showing a time value. Start makes the fade panel transparent and hides
 * both panels, so anything that must be visible has to be set through ShowGame or ShowResult after
 * Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using UnityStandardAssets.ImageEffects;

public class UIManager : SingletonMonoBehaviour<UIManager> {

	//----------------------------------------
	//  外部参照
	//----------------------------------------
	//テキスト
	[SerializeField]private Text remainTime;		//残り時間
	[SerializeField]private Text hasGifts;			//所持プレゼント
	[SerializeField]private Text givenGifts;		//配布したプレゼント

	[SerializeField]private GameObject penaltyEffect;
	[SerializeField]private GameObject bonusEffect;
	[SerializeField]private Transform changeEffectPos;

	//フェード用パネル
	[SerializeField]private Image fadePlane;

	[SerializeField]private GameObject gameUI;
	[SerializeField]private ResultUI resultUI;

	//----------------------------------------
	//  変更用
	//----------------------------------------
	public void ShowPenalty(int time) {		//一定時間を減らしたと表示
 		// The effect is parented to changeEffectPos; ChangeTimeEffect's own Start then resets its
 		// local position and scale.
 		GameObject g = Instantiate(penaltyEffect, changeEffectPos);
		ChangeTimeEffect cte = g.GetComponent<ChangeTimeEffect>();
		if (cte != null) cte.SetTime(time);
	}

	//----------------------------------------
	//  表示文字列変換
	//----------------------------------------
	public static string GetTimeString(int time) {
		// Example: 125 seconds gives m = 2 and s = 5, formatted as "02:05"; minutes above 99 print
		// with more digits.
		int m = time / 60;
		int s = time % 60;
		return string.Format("{0:D2}:{1:D2}", m, s);
	}

	//----------------------------------------
	//  フェードアウト
	//----------------------------------------
	public void Fade(float alpha, float duration) {
		// Tweens only the panel's alpha: 1 makes it opaque and 0 makes it transparent.
		fadePlane.DOFade(alpha, duration);
	}

	//----------------------------------------
	//  表示切替
	//----------------------------------------
	//ゲームUI
	public bool ShowGame { set { gameUI.SetActive(value); } }
	//リザルトUI
	public bool ShowResult { set { resultUI.gameObject.SetActive(value); } }


	//-------------------------------
	//  初期化
	//-------------------------------
	void Start () {
		//フェード
		var c = fadePlane.color;
		c.a = 0;
		fadePlane.color = c;

		ShowGame = false;
		ShowResult = false;
	}
	//- End Start.

	//-------------------------------
	//  更新
	//-------------------------------
	void Update () {
		int time = CommonData.Instance.remainTime;	//残り時間
		// Negative remaining time is shown as 00:00.
		if (time < 0) time = 0;

		remainTime.text =GetTimeString(time);
		hasGifts.text = CommonData.Instance.hasGifts.ToString();
		givenGifts.text = CommonData.Instance.givenGifts.ToString();
	}
	//- End Update.
}
