/*
 * Holds game state that other components read and write, plus a table recording whether each gift
 * key has been taken. Awake builds that table from giftKeys and must run before PickUpGift or
 * GiftExists reads it; InitGameData resets the counters and flags and marks every listed key
 * untaken again.
 */
using System.Collections.Generic;


/// <summary>
/// ゲームの共通情報を管理するクラス
/// </summary>
public class CommonData : SingletonMonoBehaviour<CommonData>
{
	public int hasGifts;
	public int givenGifts;
	public int remainTime = 300;
	public bool ice2PazzleCleared = true;
	public int maxNewGifts = 1;

	public string[] giftKeys;
	public bool isGameOver;


	Dictionary<string, bool> giftTakenList;


	/// <summary>
	/// プレゼント取得情報更新
	/// </summary>
	public void PickUpGift(string giftKey)
	{
		if (!giftTakenList.ContainsKey(giftKey)) {
			return;
		}

		giftTakenList[giftKey] = true;
	}


	/// <summary>
	/// プレゼントが存在するか
	/// </summary>
	public bool GiftExists(string giftKey)
	{
		if (!giftTakenList.ContainsKey(giftKey)) {
			return false;
		}

		// Keys not listed in giftKeys report false, so only listed, untaken gifts count as
		// existing.
		return !giftTakenList[giftKey];
	}


	/// <summary>
	/// 初期化する
	/// </summary>
	public void InitGameData()
	{
		remainTime = 300;

		hasGifts = 0;
		givenGifts = 0;
		ice2PazzleCleared = false;
		maxNewGifts = 1;
		isGameOver = false;

		foreach (var giftKey in giftKeys) {
			giftTakenList[giftKey] = false;
		}
	}


	void Awake()
	{
		giftTakenList = new Dictionary<string, bool>();
		// Add throws if giftKeys holds the same key twice.
		foreach (var giftKey in giftKeys) {
			giftTakenList.Add(giftKey, false);
		}
	}
}
