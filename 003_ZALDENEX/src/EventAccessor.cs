/*
 * Runs an event on a temporary GameObject and calls the caller's callback once it ends. When
 * EventStage.Inst exists, the event opens on that stage and Update polls it until IsClose reports
 * true. Otherwise UIEvent opens it, this component is disabled, and the handler on the command's
 * DidClose ends the run. Both paths call DidEnd once and then Dispose.
 */
using System;
using UnityEngine;

/*
 * UIEventチェーンイベントアクセサ
 */
public class EventAccessor : UnityEngine.MonoBehaviour, IDisposable{

	private Action DidEnd;

	public static void Open(int eventId, Action didEnd) {
		GameObject obj = new GameObject("event_access_id");
		EventAccessor accessor = obj.AddComponent<EventAccessor>();
		accessor.Init(eventId, didEnd);
	}
	public static void Open(EventSimpleInfo info, Action didEnd) {
		GameObject obj = new GameObject("event_access_si");
		EventAccessor accessor = obj.AddComponent<EventAccessor>();
		accessor.Init(info, didEnd);
	}

	public void Dispose() {
		DidEnd = null;
		GameObject.Destroy(gameObject);
	}

	private void Init(int eventId, Action didEnd) {
		// InitBase returns true when the stage exists, so this branch is the UIEvent path used
		// when no stage is present.
		if (!InitBase(didEnd)) {
			UIEvent command = UIEvent.Open(eventId, true);
			command.DidClose += () => {
				if (DidEnd != null) DidEnd();

				Dispose();
			};
			return;
		}

		// An id of 0 ends at once on the stage path, calling the callback without opening
		// anything.
		if (eventId == 0) {
			if (DidEnd != null) DidEnd();
			Dispose();
			return;
		}

		EventStage.Inst.Open(eventId, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
	}

	private void Init(EventSimpleInfo info, Action didEnd) {
		if (!InitBase(didEnd)) {
			UIEvent command = UIEvent.Open(info, true);
			command.DidClose += () => {
				if (DidEnd != null) DidEnd();

				Dispose();
			};
			return;
		}

		EventStage.Inst.Open(info, false);
	}

	private bool InitBase(Action didEnd) {
		DidEnd = didEnd;

		if (EventStage.Inst != null) return true;

		// Disabling the component stops Update from polling a stage that does not exist.
		enabled = false;
		return false;
	}

	private void Start() {
		
	}

	private void Update() {
		if (EventStage.Inst == null) return;
		if (!EventStage.Inst.IsClose()) return;

		if (DidEnd != null) DidEnd();
		Dispose();
	}
}
