/*
 * Holds the deck-organize scene's state: the deck list, the decks set for field and arena, the
 * focused deck and the panel now showing. Init loads decks from local saved data when it is valid,
 * and otherwise from the player's server copy. Each deck is cloned, so edits do not touch the
 * source. Every index or content change writes the full list to local storage, and changed decks
 * keep isUpdate set until the server accepts them. RequestToServer chains deck uploads, a tutorial
 * step and, when returning to the colosseum, a colosseum refresh, and reports one combined result.
 */
using System;
using System.Collections.Generic;

public class SceneDeckOrganizeModel {
    public enum EDeckView {
        eTop = 0,
        eDetail,
        eEdit,
    }

    public EDeckView DeckView { get; private set; }
    public int FieldIndex { get; private set; }
    public int ArenaIndex { get; private set; }
    public int FocusDeckIndex { get; private set; }
    public List<DeckInfo> DeckList { get; private set; }
    public int MaxDeck {
        get {
            return GameMng.Inst.PlayerInfo.Deck.MaxDeck;
        }
    }

    public static SceneDeckOrganizeModel Instantiate() {
        SceneDeckOrganizeModel _newModel = new SceneDeckOrganizeModel();
        _newModel.Init();
        return _newModel;
    }

    /// <summary>
    /// Order matters: FieldIndex and ArenaIndex are set before GetDeckList because LoadLocalData
    /// flags field and arena decks by comparing against them, and FocusDeckIndex is picked from
    /// those two.
    /// </summary>
    public void Init() {
        DeckView = EDeckView.eTop;
        FieldIndex = GetFieldDeckIndex();
        ArenaIndex = GetArinaDeckIndex();
        DeckList = GetDeckList();
        FocusDeckIndex = GetFocusDeckIndex();

        Dump();
    }

    public void Dispose() {
        if(DeckList != null) {
            DeckList.Clear();
            DeckList = null;
        }
    }

    public void UpdateDeckView(EDeckView view) {
        DeckView = view;
    }

    public void UpdateFocusDeckIndex(int focusDeckIndex) {
        FocusDeckIndex = focusDeckIndex;
    }

    /// <summary>
    /// Matches by DeckInfo.Index, not list position; every deck without the matching Index is
    /// unflagged. A deck type other than field or arena only triggers the save.
    /// </summary>
    public void UpdateDeckIndex(PlayerDeckInfo.EDeckType deckType, int setIndex) {
        if (deckType == PlayerDeckInfo.EDeckType.eField) {
            for (int i = 0; i < DeckList.Count; ++i) {
                if (DeckList[i].Index == setIndex) {
                    DeckList[i].SetFieldDeck(true);
                    continue;
                }
                DeckList[i].SetFieldDeck(false);
            }
            FieldIndex = setIndex;
        }
        
        else if (deckType == PlayerDeckInfo.EDeckType.eArena) {
            for (int i = 0; i < DeckList.Count; ++i) {
                if (DeckList[i].Index == setIndex) {
                    DeckList[i].SetArenaDeck(true);
                    continue;
                }
                DeckList[i].SetArenaDeck(false);
            }
            ArenaIndex = setIndex;
        }

        SaveLocalData(true, FieldIndex, ArenaIndex, DeckList.ToArray());
    }

    public void UpdateDeckInfo(int index, DeckInfo newDeckInfo) {
        for (int i = 0; i < DeckList.Count; ++i) {
            if (DeckList[i].Index != index) {
                continue;
            }

            // The stored entry is a clone under the slot's index, so later changes to the caller's
            // object do not reach the list; isUpdate queues it for the next upload.
            DeckList[i] = newDeckInfo.Clone(index, newDeckInfo.IsField, newDeckInfo.IsArena, newDeckInfo.DeckName);
            DeckList[i].isUpdate = true;
        }

        SaveLocalData(true, FieldIndex, ArenaIndex, DeckList.ToArray());
    }

    /// <summary>
    /// Returns false only when the matching deck has no pending change and already has this name;
    /// every other case returns true, including no matching Index. Example: deck named "A", not
    /// updated, renamed "A" gives false.
    /// </summary>
    public bool UpdateDeckName(int setIndex, string newDeckName) {
        for (int i = 0; i < DeckList.Count; ++i) {
            if (DeckList[i].Index != setIndex) {
                continue;
            }

            if (!DeckList[i].isUpdate && DeckList[i].DeckName.Equals(newDeckName)) {
                return false;
            }
            DeckList[i].SetDeckName(newDeckName);
            DeckList[i].isUpdate = true;
        }
        return true;
    }

    public string GetFocusDeckName() {
        for (int i = 0; i < DeckList.Count; ++i) {
            if (DeckList[i].Index == FocusDeckIndex) {
                return DeckList[i].DeckName;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// During the tutorial the revision picks the destination: 3 or less goes home, 4 to 8 goes to
    /// the colosseum, and higher keeps the previous scene. After the tutorial, arriving from home
    /// or mission leads to zombie select.
    /// </summary>
    public Define.EScene GetReturnScene() {
        Define.EScene returnScene = AppMng.Inst.PreScene;
        
        if(!TutorialMng.Inst.IsEnd){
            int revision = (int)TutorialMng.Inst.GetRevision();
            if(revision <= 3){
                returnScene = Define.EScene.eHome;
            }else if(revision <= 8){
                returnScene = Define.EScene.eColosseum;
            }
        } else {
            if (AppMng.Inst.PreScene == Define.EScene.eHome) {
                returnScene = Define.EScene.eZombieSelect;
            }

            if (AppMng.Inst.PreScene == Define.EScene.eMission) {
                returnScene = Define.EScene.eZombieSelect;
            }
        }
        
        return returnScene;
    }

    /// <summary>
    /// Checks run in this order and stop at the first failure, filling dialogMessage with the
    /// localized reason: field deck with DeckNum zero or less, then the arena deck, then the first
    /// deck with an empty name, formatted with its Index.
    /// </summary>
    public bool CheckIsDeckUpdate(ref string dialogMessage) {
        if (!IsDeckEnabled(FieldIndex)) {
            dialogMessage = Localization.Localize("SYSTEMPOP_DEDMAN_PARTY_04");
            return false;
        }

        if (!IsDeckEnabled(ArenaIndex)) {
            dialogMessage = Localization.Localize("SYSTEMPOP_DEDMAN_PARTY_05");
            return false;
        }

        for (int i = 0; i < DeckList.Count; ++i) {
            if (DeckList[i].DeckName.Length <= 0) {
                dialogMessage = Localization.Localize("SYSTEMPOP_DEDMAN_PARTY_06", DeckList[i].Index);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Each step starts only after the previous one succeeds. didEnd gets false at the first
    /// failure, or true at the end. The colosseum request is made only when GetReturnScene gives
    /// the colosseum.
    /// </summary>
    public void RequestToServer(int deckIndex, Action<bool> didEnd) {
        RequestDeckUpdate(deckIndex, (bool bUpdateSuccess) => {
            if (!bUpdateSuccess) {
                if (didEnd != null) {
                    didEnd(false);
                }
                return;
            }

            RequestPlayerIncrementTutorial((bool bTutorialSuccess) => {
                if (!bTutorialSuccess) {
                    if (didEnd != null) {
                        didEnd(false);
                    }
                    return;
                }

                if (GetReturnScene() != Define.EScene.eColosseum) {
                    if (didEnd != null) {
                        didEnd(true);
                    }
                    return;
                }

                RequestColosseumGet((bool bArenaSuccess) => {
                    if (!bArenaSuccess) {
                        if (didEnd != null) {
                            didEnd(false);
                        }
                        return;
                    }

                    if (didEnd != null) {
                        didEnd(true);
                    }
                });
            });
        });
    }

    public void RequestDeckNameUpdate(int deckIndex, Action<bool> didEnd) {
        // deckIndex is used as a list position. isUpdate is cleared only on success, so a failed
        // rename stays queued for the next full upload.
        ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckNameUpdate(DeckList[deckIndex], (bool isSuccess) => {
            if (isSuccess) {
                DeckList[deckIndex].isUpdate = false;
            }

            if (didEnd != null) {
                didEnd(isSuccess);
            }
        });
    }

    /// <summary>
    /// Walks list positions recursively from deckIndex up to MaxDeck, skipping unchanged decks and
    /// sending one request at a time. Example with MaxDeck 3 and only position 1 changed: 0 is
    /// skipped, 1 is sent and cleared, 2 is skipped, and 3 ends the walk.
    /// </summary>
    private void RequestDeckUpdate(int deckIndex, Action<bool> didEnd) {
        if (deckIndex >= MaxDeck) {
            // At the end, local data is saved with isValid false, which GetDeckList and the index
            // getters check before using it.
            SaveLocalData(false, -1, -1, null);
            if (didEnd != null) {
                didEnd(true);
            }
            return;
        }

        if (!DeckList[deckIndex].isUpdate) {
            RequestDeckUpdate(deckIndex + 1, didEnd);
            return;
        }

        ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckUpdate(DeckList[deckIndex], (bool isSuccess) => {
            if (!isSuccess) {
                if (didEnd != null) {
                    didEnd(false);
                }
                return;
            }

            // Cleared before recursing, so if a later request fails only the unsent decks stay
            // marked.
            DeckList[deckIndex].isUpdate = false;
            RequestDeckUpdate(deckIndex + 1, didEnd);
        });
    }

    private void RequestPlayerIncrementTutorial(Action<bool> didEnd) {
        // After the tutorial has ended, no request is sent and this step counts as success.
        if (TutorialMng.Inst.IsEnd) {
            if(didEnd != null) {
                didEnd(true);
            }
            return;
        }

        ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial((bool isSuccess) => {
            if (!isSuccess) {
                if (didEnd != null) {
                    didEnd(false);
                }
                return;
            }

            if (didEnd != null) {
                didEnd(true);
            }
        });
    }

    private void RequestColosseumGet(Action<bool> didEnd) {
        ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumGet(false, (bool isSuccess) => {
            if (!isSuccess) {
                if (didEnd != null) {
                    didEnd(false);
                }
                return;
            }

            if (didEnd != null) {
                didEnd(true);
            }
        });
    }

    /// <summary>
    /// Returns false only when a deck with this Index has DeckNum zero or less; an Index that
    /// matches no deck passes.
    /// </summary>
    private bool IsDeckEnabled(int checkIndex) {
        for (int i = 0; i < DeckList.Count; ++i) {
            if (DeckList[i].Index != checkIndex) {
                continue;
            }

            if (DeckList[i].DeckNum <= 0) {
                return false;
            }
        }
        return true;
    }

    private List<DeckInfo> GetDeckList() {
        DeckInfo[] deckInfo = null;

        if (ZALDENEXApp.SharedInstance.LocalData.Deck.IsValid) {
            deckInfo = LoadLocalData();
        }
        else {
            deckInfo = GameMng.Inst.PlayerInfo.Deck.DeckList;
        }

        List<DeckInfo> returnList = new List<DeckInfo>();
        for(int i = 0 ; i < deckInfo.Length; ++i) {
            DeckInfo info = deckInfo[i].Clone();
            // Every loaded deck starts unmarked, so nothing uploads until an edit marks it.
            info.isUpdate = false;
            returnList.Add(info);
        }
        deckInfo = null;

        return returnList;
    }

    private int GetFieldDeckIndex() {
        if (ZALDENEXApp.SharedInstance.LocalData.Deck.IsValid) {
            return ZALDENEXApp.SharedInstance.LocalData.Deck.FieldDeckIndex;
        }
        return GameMng.Inst.PlayerInfo.Deck.FieldDeckIndex;
    }

    private int GetArinaDeckIndex() { 
        if (ZALDENEXApp.SharedInstance.LocalData.Deck.IsValid) {
            return ZALDENEXApp.SharedInstance.LocalData.Deck.ArinaDeckIndex;
        }
        return GameMng.Inst.PlayerInfo.Deck.ArenaDeckIndex;
    }

    private int GetFocusDeckIndex() {
        // Coming from the colosseum focuses the arena deck; any other previous scene focuses the
        // field deck.
        if(AppMng.Inst.PreScene == Define.EScene.eColosseum) {
            return ArenaIndex;
        }
        return FieldIndex;
    }

    private DeckInfo[] LoadLocalData() {
        List<DeckInfo> decks = new List<DeckInfo>();

        //로컬에 저장된 덱리스트 정보를 구한다.
        List<int> DeckListIndex = ZALDENEXApp.SharedInstance.LocalData.Deck.DeckIndexList;
        // DeckIndexList and DeckCardList are read as parallel lists by position. Names come from
        // the server copy, and the field and arena flags come from the indexes loaded earlier in
        // Init.
        List<int[]> DeckCardInfo = ZALDENEXApp.SharedInstance.LocalData.Deck.DeckCardList;
        for(int i = 0; i < DeckListIndex.Count; i++){
            DeckInfo newData = DeckInfo.NewData(DeckCardInfo[i]);

            decks.Add(newData.Clone(DeckListIndex[i], DeckListIndex[i] == FieldIndex, DeckListIndex[i] == ArenaIndex, LoadServerDeckName(DeckListIndex[i])));
        }

        return decks.ToArray();
    }

    private string LoadServerDeckName(int index) {
        DeckInfo[] DeckList = GameMng.Inst.PlayerInfo.Deck.DeckList;
        for (int i = 0; i < DeckList.Length; ++i) {
            if (index == DeckList[i].Index) {
                return DeckList[i].DeckName;
            }
        }
        // If the server copy has no deck with this Index, the default name uses Index plus one in
        // two digits: Index 4 gives "05".
        return Localization.Localize("DECK_DEFAULT_NAME", (index + 1).ToString("00"));
    }

    /// <summary>
    /// Updates the in-memory data and then writes the deck file, so each call touches storage.
    /// </summary>
    private void SaveLocalData(bool isValid, int fieldIndex, int arenaIndex, DeckInfo[] infoList) {
        ZALDENEXApp.SharedInstance.LocalData.Deck.SetDeckData(isValid, fieldIndex, arenaIndex, infoList);
        ZALDENEXApp.SharedInstance.LocalData.WriteToDeckFile();
    }
    
    public void Dump() {
        
    }
}
