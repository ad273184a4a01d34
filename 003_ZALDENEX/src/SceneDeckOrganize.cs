/*
 * Scene controller for deck organizing. Start builds the model, hands the view five callbacks, and
 * routes each user action to a model update followed by a view refresh. The model's DeckView state
 * decides what a back press does: it closes an open edit or detail panel first. It leaves the
 * scene only from the top view, after validation and a server save succeed. Fade completion
 * callbacks sequence the transitions, and both Start and the return from equipment editing run the
 * maintenance check once the fade-in ends.
 */
using System;
using UnityEngine;

public class SceneDeckOrganize : SceneBase {
    [SerializeField]
    private SceneDeckOrganizeView _View;
    private SceneDeckOrganizeModel _Model;

    private void Start() {
        _Model = SceneDeckOrganizeModel.Instantiate();
        // The model must exist before the view's Init, because the view reads the model's deck
        // list and focus index while setting up.
        _View.Init(_Model, OnDeckSet, OnEditDeckName, OnAutoEdit, OnUpdateDeck, OnEditMode);

		//하드웨어 뒤로가기
		AndroidHardButton ah = gameObject.AddComponent<AndroidHardButton>();
		ah.DidBack += OnReturn;
		// Lets the back key act through the on-screen back button found by that object name.
		ah.Back_LinkObject = GameObject.Find("Button_Back");
					
		GC.Collect();

        GraphicsMng.Inst.Fade.In(0.3f);
        _View.PlayFirstTween(false);

		// Set after Fade.In so the maintenance check and then the tutorial start run only when the
		// fade-in finishes; plain assignment replaces any handler set earlier.
		GraphicsMng.Inst.Fade.DidEnd = () => {
			AppMng.Inst.CheckMaintenanceEmergency(() => {
				OnInitEnd();
			});
		};
    }

    private void OnDestroy() {
        _Model.Dispose();
        _View.Dispose();
    }

    private void OnReturn() {
        switch (_Model.DeckView) {
            case SceneDeckOrganizeModel.EDeckView.eTop :
                string dialogMessage = string.Empty;
                // From the top view, invalid decks block leaving: the dialog shows the reason and
                // the scene stays.
                if (!_Model.CheckIsDeckUpdate(ref dialogMessage)) {
                    _View.ShowErrorDialog(dialogMessage);
                    return;
                }
                // Starting at position 0 uploads every changed deck in order; the scene changes
                // only if every chained request succeeds, and on failure nothing happens here.
                _Model.RequestToServer(0, (bool success) => {
                    if (!success) {
                        return;
                    }
                    AppMng.Inst.SetNextScene(_Model.GetReturnScene(), 0.3f, 0.1f, 0.3f, null, false);
                });
                return;
            case SceneDeckOrganizeModel.EDeckView.eEdit :
                _View.ShowCardEditView(false);
                break;
            case SceneDeckOrganizeModel.EDeckView.eDetail :
                _View.ShowDetailView(false);
                break;
        }
        // The edit and detail cases reach this line, so their back press returns to the top view
        // instead of leaving the scene.
        _Model.UpdateDeckView(SceneDeckOrganizeModel.EDeckView.eTop);
    }

	//튜토리얼 관련
    void OnInitEnd(){
		if(TutorialMng.Inst.IsEnd){
	        return;
		}

		_View.ShowTutorial();
    }

    private void OnEditDeckName(int index, string newDeckName) {
        // False means the name is unchanged and no server call is needed.
        if (!_Model.UpdateDeckName(index, newDeckName)) {
            return;
        }

        _Model.RequestDeckNameUpdate(index, (bool isSuccess) => {
            if (!isSuccess) {
                return;
            }
            _View.UpdateDeckList(false);
        });
    }

    private void OnDeckSet(PlayerDeckInfo.EDeckType deckType, int index) {
        _Model.UpdateDeckIndex(deckType, index);
        _View.UpdateDeckList(false);
    }

    private void OnAutoEdit(int index, DeckInfo newDeckInfo) {
        _Model.UpdateDeckInfo(index, newDeckInfo);
        _View.UpdateDeckList(true);
    }

    private void OnUpdateDeck(DeckInfo deckInfo) {
        _Model.UpdateDeckInfo(deckInfo.Index, deckInfo);
        _View.UpdateDeckList(true);
    }

    private void OnEditMode(int cardNo, DeckInfo selectDeck, UIDeckTop.EEditMode editMode) {
        switch (editMode) {
            // The focus deck is recorded before the edit panel opens, because the panel's info bar
            // text reads the focus deck's name.
            case UIDeckTop.EEditMode.eCard :
                _Model.UpdateFocusDeckIndex(selectDeck.Index);
                ChangeCard(cardNo, selectDeck);
                return;
            case UIDeckTop.EEditMode.eEquip :
                // cardNo is a position in the deck's CardIdx, which gives the card index used for
                // lookup.
                ChangeEquip(selectDeck.CardIdx[cardNo]);
                return;
        }
    }

    private void ChangeCard(int cardNo, DeckInfo selectDeck) {
        // Shared edit target; the view's UpdateDeckList clears it when leaving edit mode.
        GameMng.Inst.PlayerInfo.Deck.EditDeck = selectDeck;
        _View.ShowCardEditView(true, cardNo, selectDeck);
    }

    private void ChangeEquip(int cardIndex) {
        CardInfo basedCard = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(cardIndex);
        if (basedCard == null) {
            return;
        }

        // Fades out first and opens the equipment screen only when the fade ends.
        GraphicsMng.Inst.Fade.Out(0.3f);
        GraphicsMng.Inst.Fade.DidEnd = () => {
            _View.ShowEquipView(true);
            CEquipmentController.Inst.OpenEquipment(basedCard, BackEditEquip);
        };
    }

    private void BackEditEquip(UIAtlas loadedAtlas) {
        CEquipmentController.Inst.Dispose(_View.gameObject, "OnReturn", "RECENT_FIX_MESSAGE_010");
        // The atlas loaded by the equipment screen is passed on to the deck list refresh as its
        // icon atlas.
        _View.ShowEquipView(false, loadedAtlas);

        GC.Collect();

        GraphicsMng.Inst.Fade.In(0.3f);
        // This tween plays only if the model is still in the top view.
        _View.PlayFirstTween(true);

		GraphicsMng.Inst.Fade.DidEnd = () => {
			// Null callback: after equipment editing only the maintenance check runs, not the
			// tutorial start.
			AppMng.Inst.CheckMaintenanceEmergency(null);
		};
    }
}
