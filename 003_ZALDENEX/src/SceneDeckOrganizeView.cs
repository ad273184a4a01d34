/*
 * Runs the deck organize screen's panels: the deck top list, the card edit panel, a card detail
 * panel created on demand, and the info bar. It reads state from the model passed to Init and
 * writes DeckView back as panels open and close; the scene uses that value to route back presses.
 * Info bar buttons are disabled while panel transitions play and re-enabled in the transition
 * callbacks.
 */
using System;
using UnityEngine;

public class SceneDeckOrganizeView : MonoBehaviour {
    [SerializeField]
    private GameObject _InfobarRoot = null;
    [SerializeField]
    private UIDeckTop _DeckTopCtrl = null;
    [SerializeField]
    private UIDeckEditCard _DeckEditCtrl = null;

    private SceneDeckOrganizeModel m_Model = null;
    private UIDeckCardDetail m_Detail = null;
    private UIInfobar m_Infobar = null;

    public void Init(SceneDeckOrganizeModel model, Action<PlayerDeckInfo.EDeckType, int> didDeckSet, Action<int, string> didEditDeckName, Action<int, DeckInfo> didAutoEdit, Action<DeckInfo> didUpdateDeck, Action<int, DeckInfo, UIDeckTop.EEditMode> didButtonClick) {
        // Stored before InitDisplay, which reads the model's deck list and focus index.
        m_Model = model;

        InitDisplay(didDeckSet, didEditDeckName, didAutoEdit, didUpdateDeck, didButtonClick);
        _DeckEditCtrl.Init(didUpdateDeck, didButtonClick);

        // Collects generations 0 and 1 once setup is done.
        GC.Collect(1);
    }

    public void Dispose() {
        _InfobarRoot = null;
        m_Model = null;
        m_Infobar = null;

        if (m_Detail != null) {
            m_Detail.Dispose();
            m_Detail = null;
        }
        if (_DeckTopCtrl != null) {
            _DeckTopCtrl.Dispose();
            _DeckTopCtrl = null;
        }
        if (_DeckEditCtrl != null) {
            _DeckEditCtrl.Dispose();
            _DeckEditCtrl = null;
        }
    }

    public void PlayFirstTween(bool isEquip) {
        if (m_Model.DeckView != SceneDeckOrganizeModel.EDeckView.eTop) {
            return;
        }
        _DeckTopCtrl.PlayFirstTween(isEquip);
    }

    /// <summary>
    /// cardNo and selectDeck are used only when showing.
    /// </summary>
    public void ShowCardEditView(bool isShow, int cardNo = -1, DeckInfo selectDeck = null) {
        if (isShow) {
            m_Infobar.BtnInvalid();

            _DeckTopCtrl.PlayTweenEditPosition(true);
            _DeckTopCtrl.SetButtonEnabled(false);

            _DeckEditCtrl.SetDeckData(cardNo, selectDeck);
            _DeckEditCtrl.PlayTransition(UIDeckEditCard.EMoveDir.eUp, () => {
                m_Infobar.BtnValid();
            });
            
            // Built from the focus deck's name and the edit panel's card number.
            string recentMessage = Localization.Localize("RECENT_FIX_MESSAGE_011", m_Model.GetFocusDeckName(), _DeckEditCtrl.GetCardNo());
            SetInfoBarRecent(recentMessage);

            m_Model.UpdateDeckView(SceneDeckOrganizeModel.EDeckView.eEdit);
            
        } else {

            m_Infobar.BtnInvalid();

            // SetInfoBarRecent fills the first format slot with its default argv of 0.
            SetInfoBarRecent("RECENT_FIX_MESSAGE_010");

            _DeckTopCtrl.PlayTweenEditPosition(false);
            _DeckEditCtrl.PlayTransition(UIDeckEditCard.EMoveDir.eDown, () => {
                m_Infobar.BtnValid();
                _DeckTopCtrl.SetButtonEnabled(true);
            });

            m_Model.UpdateDeckView(SceneDeckOrganizeModel.EDeckView.eTop);
            // DeckView is already top here, so UpdateDeckList does not call back into this method.
            UpdateDeckList(true);
        }
    }

    public void ShowEquipView(bool isShow, UIAtlas loadedAtlas = null) {
        // DeckView chooses which panel hides or returns; in the detail state nothing happens.
        switch(m_Model.DeckView) {
            case SceneDeckOrganizeModel.EDeckView.eTop :
                if (isShow) {
                    _DeckTopCtrl.SetDisplay(false);
                    return;
                }

                // The top list refreshes with the atlas from the equipment screen before it is
                // shown again and its intro tween replays.
                UpdateDeckList(true, loadedAtlas);
                _DeckTopCtrl.SetDisplay(true);
                _DeckTopCtrl.PlayFirstTween(true);
                SetInfoBarRecent("RECENT_FIX_MESSAGE_010");
                return;
            case SceneDeckOrganizeModel.EDeckView.eEdit :
                if (isShow) {
                    _DeckEditCtrl.SetDisplay(false);
                    return;
                }

                _DeckEditCtrl.SetDisplay(true);
                _DeckEditCtrl.UpdateEquip(loadedAtlas);

                string recentMessage = Localization.Localize("RECENT_FIX_MESSAGE_011", m_Model.GetFocusDeckName(), _DeckEditCtrl.GetCardNo());
                SetInfoBarRecent(recentMessage);
                return;
        }
    }

    public void ShowDetailView(bool isShow, CardInfo detailCard = null) {
        // Showing while a detail panel exists and hiding while none exists are both ignored.
        if (isShow && m_Detail != null) {
            return;
        }

        if (!isShow && m_Detail == null) {
            return;
        }

        if (!isShow && m_Detail != null) {
            m_Model.UpdateDeckView(SceneDeckOrganizeModel.EDeckView.eTop);
            _DeckTopCtrl.SetDisplay(true);
            m_Detail.Dispose();
            m_Detail = null;
            return;
        }

        // Showing hides the top list and opens a new detail panel for the card.
        m_Model.UpdateDeckView(SceneDeckOrganizeModel.EDeckView.eDetail);
        _DeckTopCtrl.SetDisplay(false);
        m_Detail = UIDeckCardDetail.Open(detailCard);
    }

    public void ShowErrorDialog(string dialogMessage) {
        Dialog_SystemOk dialog = Dialog_SystemOk.Open(dialogMessage, true, true, true);
        dialog.DidOk += () => {
            dialog.Dispose();
        };
    }

    public void UpdateDeckList(bool isViewUpdate, UIAtlas icon = null) {
        _DeckTopCtrl.UpdateDeckList(m_Model.FieldIndex, m_Model.ArenaIndex, m_Model.DeckList, isViewUpdate, icon);

        // Any list refresh made in edit mode clears the shared EditDeck and slides the edit panel
        // down, which ends editing.
        if (m_Model.DeckView == SceneDeckOrganizeModel.EDeckView.eEdit) {
            GameMng.Inst.PlayerInfo.Deck.EditDeck = null;
            ShowCardEditView(false);
        }
    }

    public void ShowTutorial() {
        // When the tutorial step finishes, the return button is enabled and a return arrow marker
        // is created.
        _DeckTopCtrl.ShowTutorial(()=>{
            m_Infobar.EnableReturn();
            GenerateTutorialBackArrow();
        });
    }

    private void InitDisplay(Action<PlayerDeckInfo.EDeckType, int> didDeckSet, Action<int, string> didEditDeckName, Action<int, DeckInfo> didAutoEdit, Action<DeckInfo> didUpdateDeck, Action<int, DeckInfo, UIDeckTop.EEditMode> didButtonClick) {
        // Lock and detail events are handled inside this view; the other callbacks go straight to
        // the scene.
        _DeckTopCtrl.Init(m_Model.DeckList, m_Model.FocusDeckIndex, didDeckSet, didEditDeckName, didAutoEdit, didUpdateDeck, OnLockOperation, OnDetail, didButtonClick);
        GenerateInfobar();
    }

    private void GenerateInfobar() {
        GameObject infobarObj = MCSceneAssets.Load("Common/Infobar") as GameObject;
        m_Infobar = UIInfobar.Attach(infobarObj, _InfobarRoot);

        m_Infobar.Init(true);
        m_Infobar.SetBntFunction(this.gameObject, "OnReturn");
        m_Infobar.SetInformation("RECENT_FIX_MESSAGE_010", true);

		// During the tutorial the info bar buttons start disabled until ShowTutorial's callback
		// enables return.
		if (!GameMng.Inst.TutorialMng.IsEnd){
			m_Infobar.BtnInvalid();
		}
    }

    private void GenerateTutorialBackArrow() {
        Instantiate(MCSceneAssets.Load("Tutorial/Icon_Triangle_Return") as GameObject);
    }

    private void SetInfoBarRecent(string recentText, int argv = 0) {
        m_Infobar.SetInformation(recentText, true);
        // argv fills the first format slot as text, and the other three slots are left blank.
        m_Infobar.FormatInfomation(argv.ToString(), string.Empty, string.Empty, string.Empty);
    }

    private void OnLockOperation(bool isLock) {
        if (isLock) {
            m_Infobar.BtnInvalid();
        } else {
            m_Infobar.BtnValid();
        }
        // Locking disables the info bar buttons and locks the top list together; unlocking
        // reverses both.
        _DeckTopCtrl.SetLockOpration(isLock);
    }

    private void OnDetail(CardInfo detailCard) {
        // A null card is ignored, so the detail panel never opens without a card.
        if (detailCard == null) {
            return;
        }

        ShowDetailView(true, detailCard);
    }
}
