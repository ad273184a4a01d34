/*
 * Scene entry that wires the map editor together. Start initializes the menu controller with the
 * 3D camera and shelter parent and registers five callbacks. It then initializes the edit
 * controller with the menu's 2D camera and height label, and the AI test with the shared line
 * parent. The callbacks pass mode changes, file save and load, rerouting and tool choices from the
 * menu to the edit controller and the AI test.
 */
using UnityEngine;

public class SceneMultiMapEditor : MonoBehaviour
{
    [SerializeField]
    private MultiMapMenuCtrl _MenuCtrl = null;

    [SerializeField]
    private MultiMapEditCtrl _EditCtrl = null;

    [SerializeField]
    private MultiMapAITest _AITest = null;

    [SerializeField]
    private Camera _Camera3D = null;

    [SerializeField]
    private GameObject _MapShelterPos = null;

    [SerializeField]
    private GameObject _LinePos = null;

    void Start()
    {
        _MenuCtrl.Init(_Camera3D, _MapShelterPos);
        _MenuCtrl.EntryCallBack(OnModeChange, OnSetFileSave, OnSetFileLoad, OnReroute, OnSetEdit);

        // Reads Camera2D and HeightLabel from the menu, so the menu must be initialized first.
        _EditCtrl.Init(_MenuCtrl.Camera2D, _Camera3D, _LinePos, _MenuCtrl.HeightLabel);

        _AITest.Init(_LinePos);
    }

    void OnDestroy()
    {
        if (_MenuCtrl != null)
        {
            _MenuCtrl.Dispose();
            _MenuCtrl = null;
        }
    }

    void OnModeChange(MultiMapMenuModel.EMode mode)
    {
        // Scrolling is locked in every mode except Edit.
        _EditCtrl.SetScrollLock(mode != MultiMapMenuModel.EMode.Edit);

        switch (mode)
        {
            case MultiMapMenuModel.EMode.View:
                _EditCtrl.SetCameraOrthographic(false);
                // Leaving Edit clears the drawn lines and resets the tool; entering Edit rebuilds
                // the lines with an orthographic camera.
                _EditCtrl.LineClear();
                _EditCtrl.SetEditSetting(MultiMapEditModel.EditSetting.Scroll);
                break;
            case MultiMapMenuModel.EMode.Edit:
                _EditCtrl.SetCameraOrthographic(true);
                _EditCtrl.LineRemake();
                break;
            default:
                break;
        }
    }

    void OnSetFileSave(string filePath)
    {
        _MenuCtrl.FileSave(filePath, 
            _EditCtrl.GetSquaresInfo(),
            _EditCtrl.GetHorizontalGridCount(),
            _EditCtrl.GetVerticalGridCount());
    }

    void OnSetFileLoad(MHMapInfo mapInfo)
    {
        _EditCtrl.LoadSquareInfo(mapInfo);

        _AITest.DeleteAllPlot();
        _AITest.SetMapInfo(mapInfo);
        // A freshly loaded map gets a route search with -1, while OnReroute passes the selected
        // square's pop index.
        _AITest.SearchRoute(-1);
    }

    void OnReroute()
    {
        MHMapInfo.MHEventSquaresInfo info = _EditCtrl.GetSelectedSquaresInfo();
        if (info.IsValidData)
        {
            Debug.Log("Start AI Reroute... : (" + info.PosIndexX + ", " + info.PosIndexY + ")");
            _AITest.DeleteAllPlot();
            _AITest.SearchRoute(info.PopIndex);
        }
        else
        {
            Debug.Log("[MapEditor]有効なマスが選択されていません。");
        }
    }

    void OnSetEdit(int editIndex) 
    {
        // PopBird only toggles the pop setting and leaves the tool and scroll lock unchanged.
        if (editIndex == (int)MultiMapEditModel.EditSetting.PopBird)
        {
            _EditCtrl.SetPopSetting();
            return;
        }

        _EditCtrl.SetEditSetting((MultiMapEditModel.EditSetting)editIndex);

        // Only the Scroll tool unlocks scrolling; every other tool locks it so edits do not move
        // the map.
        if (editIndex == (int)MultiMapEditModel.EditSetting.Scroll)
            _EditCtrl.SetScrollLock(false);
        else
            _EditCtrl.SetScrollLock(true);
    }
}
