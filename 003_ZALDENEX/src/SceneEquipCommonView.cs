/*
 * Owns the scene's info bar and sends both its back button and the Android hardware back key to
 * one replaceable return callback. Init must run before the static EntryReturnCallback, because
 * that call goes through the instance Init stores. Each new registration replaces the previous
 * one.
 */
using System;

using UnityEngine;

public class SceneEquipCommonView : MonoBehaviour
{

    [SerializeField]
    private UIPanel _InfobarRoot;

    private Action m_DidReturn;

    public static void EntryReturnCallback(Action didReturn)
    {
        _Inst.EntryReturnFunction(didReturn);
    }

    /// <summary>
    /// Set in Init and cleared in OnDestroy.
    /// </summary>
    private static SceneEquipCommonView _Inst = null;

    void Start()
    {
    }

    void Update()
    {

    }

    private UIInfobar Infobar
    {
        get;
        set;
    }

    public void Init(GameObject infobarPrefab)
    {
        _Inst = this;

        Infobar = UIInfobar.Attach(infobarPrefab, _InfobarRoot.gameObject);
        Infobar.Init(true);
        // The button is bound by method name, so renaming OnReturnButton breaks the binding.
        Infobar.SetBntFunction(gameObject, "OnReturnButton");
        Infobar.OverwriteLayerId(30);

        // The hardware back key uses the same handler as the on-screen button.
        AndroidHardButton androidBtn = transform.gameObject.AddComponent<AndroidHardButton>();
        androidBtn.DidBack += OnReturnButton;
        androidBtn.Back_LinkObject = GameObject.Find("Button_Back");
    }

    public void EntryInfoTxt(string txt)
    {
        Infobar.SetInformation(txt, true);
    }

    public void SwitchDisplayInfobar(bool isValid)
    {
        Infobar.SetDisp(isValid);
    }

    private void EntryReturnFunction(Action didReturn)
    {
        m_DidReturn = didReturn;
    }

    private void OnReturnButton()
    {
        // Nothing happens when no callback is registered.
        if (m_DidReturn != null)
        {
            m_DidReturn();
        }
    }

    private void OnDestroy()
    {
        _Inst = null;
        m_DidReturn = null;
    }
}
