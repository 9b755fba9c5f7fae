/*
 * Speaker data: an inspector-editable list of name and message pairs, plus a public callback slot
 * of the OnHide delegate type.
 */
using UnityEngine;

public class Talker : MonoBehaviour {

	//-------------------------------
	//  構造体
	//-------------------------------
	[System.Serializable]
	public struct Message {
		public string talkerName;
		[Multiline]
		public string message;
	}

	public delegate void OnHide();

	//-------------------------
	//  外部参照
	//-------------------------
	public Message[] messages;		//表示フレーズ

	public OnHide onHide;			// 非表示時のコールバック
}
