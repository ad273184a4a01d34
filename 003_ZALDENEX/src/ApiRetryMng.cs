/*
 * Runs API requests one at a time through the subclass's ApiCallCase, and keeps the current
 * request's name, arguments and callbacks so a failed request can be sent again. In queue mode
 * ApiCall only appends a packet, and TimerUpdate, called repeatedly, sends the head once nothing
 * is connecting and no send is outstanding. Results return through ApiCallAction (bool) or
 * ApiCallResponseAction (NetResponse). Success fires the success callback. Failure either fires
 * the failure callback at once, when the code is in the no-retry list, or asks the player through
 * ConnectRetryCheck whether to resend.
 */
using ZALDENEX.Net;
using System;
using System.Collections.Generic;
using ElbeRix.Unity.Net;

/// <summary>
/// API通信のリトライとキューイングを管理する基底クラスです
/// </summary>
public abstract class ApiRetryMng {

	/// <summary>
	/// FIFO of pending requests, filled by ApiCall in queue mode and emptied head-first by
	/// TimerUpdate.
	/// </summary>
	protected List<kPacket> _Queue;
	protected System.Action _DidApiTrueResult;
	protected System.Action _DidApiFalseResult;
	protected int _lastApiname;
	protected object[] _lastApiObject;
	/// <summary>
	/// No-retry codes for the current request only: the subclass adds them just before sending, and
	/// SetApiName and every result path clear them.
	/// </summary>
	protected List<ServerResultCode> _noRetryErrorCode;
	/// <summary>
	/// Set only on the queued path and cleared on success or on a declined retry, so it holds back
	/// the next queued request.
	/// </summary>
	protected bool _isSendNow;

	protected abstract void ApiCallCase (object[] apiObject);

	public ApiRetryMng (bool queuing = false) {
		this.isQueueUpdate = queuing;
		this._lastApiname = 0;
		this.ErrorCode = ServerResultCode.SUCCESS;
		this._lastApiObject = null;
		this._isSendNow = false;
		this._noRetryErrorCode = new List<ServerResultCode>();
		this._Queue = new List<kPacket>();
	}

	public ServerResultCode ErrorCode { get; private set; }

	public bool isQueueUpdate { get; set; }

	public void Dispose(){
		this.isQueueUpdate = false;
		this._Queue.Clear();
		this._Queue = null;
	}

	protected void SetApiName(object lastApiName){
		// Unboxes to int, so the name must be a boxed int or an int-backed enum value, or
		// InvalidCastException is thrown.
		this._lastApiname = (int)lastApiName;
		this._noRetryErrorCode.Clear();
	}

	protected object GetApiName(){
		return this._lastApiname;
	}

	/// <summary>キューに積まれたAPIを順に送信する</summary>
	public void TimerUpdate(){
		if (!this.isQueueUpdate || this._Queue.Count == 0) {
			return;
		}

		// For example, with two packets queued, the first sets _isSendNow and the second waits
		// until the first succeeds or its retry is declined.
		if (!MCNetManager.SharedInstance.isNowConnecting && !this._isSendNow) {
			this.ErrorCode = ServerResultCode.SUCCESS;
			this.SetApiName(this._Queue[0].Apiname);
			this._DidApiTrueResult = this._Queue[0].DidApiTrueResult;
			this._DidApiFalseResult = this._Queue[0].DidApiFalseResult;
			this._lastApiObject = this._Queue[0].ApiObject;
			// Removed before sending; a retry resends from _lastApiObject rather than from the
			// queue.
			this._Queue.RemoveAt(0);
			this._isSendNow = true;
			this.ApiCallCase(this._lastApiObject);
		}
	}

	public void ApiCall(object name, object[] apiObject, System.Action DidTrueCall, System.Action DidFalseCall = null){
		if (this.isQueueUpdate) {
			this._Queue.Add(new kPacket(DidTrueCall, DidFalseCall, (int)name, apiObject));
		} else {
			// Direct mode sends at once and replaces whatever request state is stored.
			this.SetApiName(name);
			this.ErrorCode = ServerResultCode.SUCCESS;
			this._lastApiObject = apiObject;
			this._DidApiTrueResult = DidTrueCall;
			this._DidApiFalseResult = DidFalseCall;
			this.ApiCallCase(apiObject);
		}
	}

	protected void ApiCallAction(bool isSuccess){
		if (isSuccess) {
			this._lastApiname = 0;
			this._lastApiObject = null;
			this.TrueActionCall();
		} else {
			// Bool results never consult the no-retry list, so every failure goes to the retry
			// prompt.
			this.ApiRetryCallBack();
		}
	}

	protected void ApiCallResponseAction(NetResponse res){
		if (!res.IsError) {
			this._lastApiname = 0;
			this._lastApiObject = null;
			this._DidApiFalseResult = null;
			this.TrueActionCall();
			return;
		}

		bool isNoRetry = false;
		this.ErrorCode = res.ResultCode;
		foreach (ServerResultCode code in this._noRetryErrorCode) {
			if (code == res.ResultCode) {
				isNoRetry = true;
				break;
			}
		}

		// A no-retry code only skips the prompt when a failure callback exists; otherwise it falls
		// back to the retry prompt.
		if (isNoRetry && this._DidApiFalseResult != null) {
			System.Action falseResult = this._DidApiFalseResult;
			this._isSendNow = false;
			this._DidApiTrueResult = null;
			this._DidApiFalseResult = null;
			this._noRetryErrorCode.Clear();
			falseResult();
		} else {
			// Cleared because ApiCallCase re-registers the codes when the request is sent again.
			this._noRetryErrorCode.Clear();
			this.ApiRetryCallBack();
		}
	}

	protected virtual void ApiRetryCallBack(){
		// If the player declines, _isSendNow is released so the queue can send again, and the
		// failure callback, if any, runs.
		ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool isRetry) => {
			if (isRetry) {
				// Resends with the stored name and arguments, and _isSendNow stays true, so the
				// queue stays blocked.
				this.ApiCallCase(this._lastApiObject);
			} else {
				System.Action falseResult = this._DidApiFalseResult;
				this._isSendNow = false;
				this._DidApiTrueResult = null;
				this._DidApiFalseResult = null;
				if (falseResult != null) {
					falseResult();
				}
			}
		});
	}

	/// <summary>
	/// State is reset before the callback runs, so the callback can start a new ApiCall.
	/// </summary>
	private void TrueActionCall(){
		this._DidApiFalseResult = null;
		this._isSendNow = false;
		this.ErrorCode = ServerResultCode.SUCCESS;
		if (this._DidApiTrueResult != null) {
			System.Action trueResult = this._DidApiTrueResult;
			this._DidApiTrueResult = null;
			this._noRetryErrorCode.Clear();
			trueResult();
		}
	}

	/// <summary>
	/// Snapshot of one queued request, copied into the live fields by TimerUpdate.
	/// </summary>
	protected struct kPacket {
		public System.Action DidApiTrueResult;
		public System.Action DidApiFalseResult;
		public int Apiname;
		public object[] ApiObject;

		public kPacket(System.Action trueResult, System.Action falseResult, int apiName, object[] apiObject){
			this.DidApiTrueResult = trueResult;
			this.DidApiFalseResult = falseResult;
			this.Apiname = apiName;
			this.ApiObject = apiObject;
		}
	}
}
