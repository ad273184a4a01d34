/*
 * Runs the screen where the player picks equipment to remove. Open builds the screen, and Init
 * makes it the static instance and opens a separate selected-items list whose confirm callback is
 * OnRemoveOk. Selection events refresh the info view, and a decision pushes the chosen equips into
 * the list. Confirming shows a yes/no dialog, sends the remove request, may show a one-time
 * tutorial, then plays a sound and refreshes both lists. TryDispose tears the screen down through
 * the static instance.
 */
using UnityEngine;
using System;

public class CERemoveSelectController : MonoBehaviour
{
    [SerializeField]
    UIEquipListController _SelectCtrl;
    [SerializeField]
    CEquipInfoView _InfoView;

    CERemoveSelectListController _ListCtrl;


    /// <summary>
    /// Set in Init and cleared in Dispose. TryDispose uses it to tell whether a screen is open.
    /// </summary>
    static CERemoveSelectController _Inst = null;
    /// <summary>
    /// With no open screen, didEnd(true) runs at once. Otherwise Dispose and didEnd run in the
    /// callback given to Fade.OutIn with 0.3s per side. didEnd is only ever given true.
    /// </summary>
    public static void TryDispose(Action<bool> didEnd)
    {
        if (_Inst == null)
        {
            if (didEnd != null)
            {
                didEnd(true);
            }
            return;
        }
        AppMng.Inst.GraphicsMng.Fade.OutIn(
            () =>
            {
                _Inst.Dispose();
                if (didEnd != null)
                {
                    didEnd(true);
                }
            }
            , 0.3f, 0.3f);
    }


    public static void Open()
    {
        GameObject obj = Instantiate(MCSceneAssets.Load("Accessory/UIEquipItemList_dispose")) as GameObject;
        CERemoveSelectController com = obj.GetComponent<CERemoveSelectController>();
        com.Init();
    }
    /// <summary>
    /// _ListCtrl is created before _SelectCtrl.Init because OnUpdateLink_Right forwards to
    /// _ListCtrl, which would still be null if that callback ran during Init.
    /// </summary>
    void Init()
    {
        _Inst = this;

        _ListCtrl = CERemoveSelectListController.Open(OnRemoveOk);

        _InfoView.Init();

        _SelectCtrl.Init(-1, onSelected
            , OnUpdateLink_Right
            , null
            );
    }
    void OnUpdateLink_Right(Action<PSP2CursorBase, bool> LinkedCursor)
    {
        _ListCtrl.UpdateCursorLink(LinkedCursor);
    }

    /// <summary>
    /// The focused equip always updates the info view. The list is rebuilt only on a decision, and
    /// _SelectCtrl.UpdateCursorLink_Right is passed as the callback that runs after the rebuild.
    /// </summary>
    void onSelected(EquipInfo[] equips, EquipInfo focusEquip, bool isDecision)
    {
        _InfoView.SetInfo(focusEquip);

        if (isDecision)
        {
            _ListCtrl.UpdateSelected(equips, _SelectCtrl.UpdateCursorLink_Right);
        }

    }

    /// <summary>
    /// The selection is read once here, so the count in the dialog text and the array sent to
    /// ConnectRemove are the same.
    /// </summary>
    void OnRemoveOk()
    {
        EquipInfo[] equips = _SelectCtrl.GetSelectedEquips();

        Dialog_SystemYesNo wnd = Dialog_SystemYesNo.Open(Localization.Localize("SYSTEMPOP_GEAR_REMOVE_00", equips.Length), true, true, false);
        wnd.DidNo += () =>
        {
            wnd.Dispose();
        };
        wnd.DidYes += () =>
        {
            wnd.Dispose();
            ConnectRemove(equips);
        };
    }
    void ConnectRemove(EquipInfo[] equips)
    {
        // Computed before the request so the check sees the equips as they were at confirmation.
        bool isEquiped = IsFindEquiped(equips);
        GameMng.Inst.PlayerInfo.Equip.RequestRemove(equips
            , (bool success) =>
            {
                // On failure nothing follows: no sound, no refresh, no tutorial.
                if (!success)
                {
                    return;
                }
                FirstTutorial(isEquiped, () =>
                    {
                        AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND3028, false, false);
                        // The selection controller reloads its equips first, then the list is
                        // rebuilt from whatever is still selected.
                        _SelectCtrl.UpdateEquipInfo(false);
                        _ListCtrl.UpdateSelected(_SelectCtrl.GetSelectedEquips(), _SelectCtrl.UpdateCursorLink_Right);
                    });
            }
            );
    }
    /// <summary>
    /// Returns true at the first equip with IsEquippedCard. An empty array gives false.
    /// </summary>
    bool IsFindEquiped(EquipInfo[] equips)
    {
        foreach (EquipInfo info in equips)
        {
            if (info.IsEquippedCard)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// didEnd runs at once unless an equipped item was removed and the tutorial flag is unset. In
    /// that case the flag is set and written to storage before the dialog opens, so the dialog
    /// appears only once. didEnd then runs on OK.
    /// </summary>
    void FirstTutorial(bool isUseEquiped, Action didEnd)
    {
        if (!isUseEquiped)
        {
            didEnd();
            return;
        }
        bool isFlag = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.EquipGearRemove);
        if (isFlag)
        {
            didEnd();
            return;
        }
        ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag(ZALDENEX.ETutorial.EquipGearRemove);
        ZALDENEXApp.SharedInstance.LocalData.WriteToTutorialData();

        Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_GEAR_REMOVE_01", true, true, true);
        wnd.DidOk += () =>
        {
            wnd.Dispose();
            if (didEnd != null)
            {
                didEnd();
            }
        };
    }

    void Dispose()
    {
        // The list controller lives on its own instantiated object, so it is destroyed here
        // alongside this one.
        _ListCtrl.Dispose();
        _Inst = null;
        Destroy(gameObject);
    }

    void Start()
    {
    }
    void Update()
    {
    }
}
