/*
 * Sends clicks from an NGUI UIButtonMessage on this object to the DidCall delegate. It does this
 * by pointing the message's target at this object and its function name at onCallMine.
 */
using UnityEngine;
using System;

public class ButtonMessageReaction : MonoBehaviour {
    // --------- Properties ----------
    public Action DidCall;

    // --------- MonoBehaviour Methods ----------
	void Awake() {
        UIButtonMessage uiButton = GetComponent<UIButtonMessage>();
        if (uiButton != null) {
            uiButton.target = gameObject;
            uiButton.functionName = "onCallMine";
        }
	}

	void Start() {
	}

	void Update() {
	}

    void OnDestroy() {
        // Clearing the delegate drops the subscriber references when this object is destroyed.
        DidCall = null;
    }

    // ============ onEvent methods ============
    private void onCallMine() {
        if (DidCall != null) { DidCall(); }
    }
}
