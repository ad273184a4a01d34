/*
 * Holds achievement reporting state. Init clears both availability flags, and no member of this
 * class sets them to true, so IsAvailable returns false.
 */
using System;
using UnityEngine;
using MsgPack;
using ZALDENEX.Net;

public class AchievementMng {
	private bool isAuthenticated;
	private bool isEnable;
	private const double SUCCESS = 100d;
	private const double VIEW = 0d;
	
	public AchievementMng() {
	}
	
	public void Init() {
		this.isAuthenticated = false;
		this.isEnable = false;
	}
	
	public void Dispose() {
	}
	
	/// <summary>
	/// Reports failure to the callback at once, if one is given.
	/// </summary>
	public void Login(System.Action<bool> callback = null) {
		if (callback != null) callback(false);
	}
	
	private bool IsAvailable() {
		if (isAuthenticated && isEnable) {
			return true;
		} else {
			return false;
		}
    }
	
	private void UpdateAchievementList(System.Action<bool> callback = null, bool skip = false) {
	}

	public void ReportAchievement(string id, double progress, System.Action<bool> callback = null) {
	}
}
