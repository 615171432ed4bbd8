/*
 * Shows the device's local time as 24-hour hours and minutes, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 現在時刻を表示する
/// </summary>
public class RealTimeManager : MonoBehaviour {

	[SerializeField]
	public Text txtRealTime;

	void Update() {
		txtRealTime.text = DateTime.Now.ToString("HH:mm");
	}
}
