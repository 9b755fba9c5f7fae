/*
 * From Start onward, subtracts one from the shared remaining time every second, with no lower
 * bound, so it can go below zero.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// 制限時間を管理するクラス
/// </summary>
public class TimeManager : SingletonMonoBehaviour<TimeManager>
{
	void Start()
	{
		StartCoroutine(CountDownTime());
	}


	/// <summary>
	/// 制限時間のカウントダウンを行うコルーチン
	/// </summary>
	IEnumerator CountDownTime()
	{
		var wait = new WaitForSeconds(1);

		while (true) {
			yield return wait;
			--CommonData.Instance.remainTime;
		}
	}
}
