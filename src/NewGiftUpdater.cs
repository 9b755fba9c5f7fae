/*
 * Adds one to the shared new-gift maximum every updateInterval seconds, 15 by default, in an
 * endless loop.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// 新しく最大で渡せるプレゼントを増やすクラス
/// </summary>
public class NewGiftUpdater : MonoBehaviour
{
	[SerializeField] float updateInterval = 15;


	IEnumerator Start()
	{
		var wait = new WaitForSeconds(updateInterval);

		while (true) {
			yield return wait;
			++CommonData.Instance.maxNewGifts;
		}
	}
}
