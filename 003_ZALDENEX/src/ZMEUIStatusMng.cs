/*
 * Keeps one data setter for each of the three status window layouts in the empower scene. Each
 * SetDisp method clears its setter, then either closes that layout or opens a new window and binds
 * the setter to it. SetData pushes a card to every bound window. Windows have to be opened before
 * Init or SetData for the card to reach them.
 */
using System;
using UnityEngine;

public class ZMEUIStatusMng {

	private SceneZombieMergeEmpower m_Scene;
	private Action<MergeCardInfo> DidSetC;
	private Action<MergeCardInfo> DidSetL;
	private Action<MergeCardInfo> DidSetS;

	public void Init(MergeCardInfo mergeCard, SceneZombieMergeEmpower scene) {
		m_Scene = scene;

		// IsNoData is read without a null check, so a card object is required here.
		if (mergeCard.IsNoData) return;
		SetData(mergeCard);
	}

	public void SetDispAll(bool disp, bool isSell) {
		SetDisp_Empower(disp);
		SetDisp_L(disp);
		SetDisp_s(disp, isSell);
	}

	public MUIStatus SetDisp_Empower(bool disp) {
		DidSetC = null;

		if (!disp) {
			MUIStatus.CloseC();
			return null;
		}

		MUIStatus com = MUIStatus.OpenC();
		// Replacing the setter means only the window opened last for each layout receives later
		// SetData calls.
		DidSetC = (MergeCardInfo info) => {
			com.SetDataC(info);
		};
		return com;
	}
	public MUIStatus SetDisp_L(bool disp) {
		DidSetL = null;

		if (!disp) {
			MUIStatus.CloseL();
			return null;
		}

		MUIStatus com = MUIStatus.OpenL(true);
		// The large window's ability reset button is routed to the scene's click handler.
		com.setAbilityResetButton(m_Scene.BtnAbilityReset_OnClick);
		DidSetL = (MergeCardInfo info) => {
			com.SetDataL(info);
		};
		return com;
	}
	public void SetDisp_s(bool disp, bool isSell) {
		DidSetS = null;

		if (!disp) {
			MUIStatus.CloseS();
			return;
		}

		MUIStatus com = MUIStatus.OpenS(isSell);
		DidSetS = (MergeCardInfo info) => {
			com.SetDataS(info);
		};
	}

	public void SetData(MergeCardInfo mergeCard) {
		// A setter is null unless its layout is currently open through this manager.
		if (DidSetC != null) {
			DidSetC(mergeCard);
		}
		if (DidSetL != null) {
			DidSetL(mergeCard);
		}
		if (DidSetS != null) {
			DidSetS(mergeCard);
		}
	}
}
