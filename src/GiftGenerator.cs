/*
 * Spawns a random number of gifts, from zero up to CommonData's maxNewGifts and capped by the
 * count of spawn points, each at a distinct point picked by shuffling the point indices.
 */
using UnityEngine;

public class GiftGenerator : MonoBehaviour {

	[SerializeField]private GameObject gift;
	[SerializeField]private Transform[] giftPoints;

	void Start () {
		//生成する数を決める
		int generateNum = Random.Range(0, CommonData.Instance.maxNewGifts + 1);
		if (generateNum > giftPoints.Length) generateNum = giftPoints.Length;	//生成場所の数を超えないように調整

		//配置場所をシャッフル
		int[] pointIndices = new int[giftPoints.Length];
		for (int i = 0; i < pointIndices.Length; ++i) {
			pointIndices[i] = i;
		}
		Shuffle(pointIndices);

		//プレゼント生成
		for (int i = 0; i < generateNum; ++i) {
			// Parenting to the point and zeroing localPosition places the gift exactly on it.
			GameObject g = Instantiate(gift, giftPoints[pointIndices[i]]);
			g.transform.localPosition = Vector3.zero;
		}
	}
	//- End Start.

	//-------------------------------
	//  シャッフル
	//-------------------------------
	private void Shuffle(int[] ary) {
		int n = ary.Length;
		while (n > 1) {
			--n;
			// Fisher-Yates step: the int overload of Random.Range excludes its upper bound, so n +
			// 1 lets k equal n.
			int k = Random.Range(0, n + 1);
			int tmp = ary[k];
			ary[k] = ary[n];
			ary[n] = tmp;
		}
	}
	//- End Shuffle.
}
