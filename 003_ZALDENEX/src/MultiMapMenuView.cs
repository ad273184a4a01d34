/*
 * Runs the map editor's menu and edit-mode UI. Init stores the model, the 3D camera and the
 * shelter parent, fills both popup lists and sets up the player-model camera. Init must run before
 * Update, which reads _Model. Button handlers pass user actions on through callbacks registered
 * with EntryCallBack, and SetModeChange swaps the visible UI root and camera pose.
 * LoadShelterObject and InstantiateShelterObject rebuild the shelter objects under _MapShelterPos,
 * and GetShelterObjectInfo reads them back. In View mode Update hands control to _PlayerModel; in
 * Edit mode the camera keeps the pose SetModeChange set.
 */
using UnityEngine;
using System;
using System.IO;

public class MultiMapMenuView : MonoBehaviour
{
    /// <summary>
    /// _PlayerModel drives the 3D camera from input, but only while Update sees View mode.
    /// </summary>
    MHPlayerModel _PlayerModel = new MHPlayerModel();
    private readonly String _ShelterName = "Shelter";
    private readonly Vector3 _ViewPos = new Vector3(0.0f, 1.0f, 0.0f);
    private readonly Vector3 _ViewAngles = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// The edit pose is 25 up and 25 back, and the 90-degree pitch in _EditAngles points the camera
    /// straight down for a top-down view of the map.
    /// </summary>
    private readonly Vector3 _EditPos = new Vector3(0.0f, 25.0f, 25f);
    private readonly Vector3 _EditAngles = new Vector3(90.0f, 0.0f, 0.0f);

    [SerializeField]
    private Camera _Camera2D = null;
    [SerializeField]
    private GameObject _MenuRoot = null;
    [SerializeField]
    private GameObject _EditRoot = null;
    [SerializeField]
    private UIPopupList _ShelterPopupList = null;
    [SerializeField]
    private UIInput _InputOperationID = null;
    [SerializeField]
    private UIPopupList _WavePopupList = null;
    [SerializeField]
    private UILabel _PopLabel = null;
    [SerializeField]
    private UILabel _PopSettingLabel = null;
    [SerializeField]
    private UILabel _BanMoveLabel = null;
    [SerializeField]
    private UILabel _UplandLabel = null;
    [SerializeField]
    private UILabel _RemoveLabel = null;
    [SerializeField]
    private UILabel _CameraLabel = null;
    [SerializeField]
    private UILabel _HeightLabel = null;
    [SerializeField]
    private UILabel _SettingLabel = null;

    private Camera _Camera3D = null;
    private MultiMapMenuModel _Model = null;

    private GameObject _MapShelterPos = null;

    private Action<int> _DidCreate = null;
    private Action<string> _DidSave = null;
    private Action<string> _DidLoad = null;
    private Action _DidReroute = null;
    private Action _DidSettings = null;
    private Action<int> _DidSetEdit = null;

    public Camera Camera2D
    {
        get { return _Camera2D; }
    }

    public UILabel HeightLabel
    {
        get { return _HeightLabel; }
    }

    public void Init(MultiMapMenuModel model, Camera camera3D, GameObject mapShelterPos)
    {
        _Model = model;
        _Camera3D = camera3D;
        _MapShelterPos = mapShelterPos;

        // Only the menu is shown until SetModeChange switches to Edit.
        _EditRoot.SetActive(false);

        // 編集時はカメラを固定にしておく
        _PlayerModel.Init();
        _PlayerModel.CameraInit(_Camera3D, _Camera2D);

        _ShelterPopupList.items.Clear();
        // Entries are "Shelter0" to "Shelter9". OnCreate turns the displayed entry back into its
        // position in this list.
        for (int i = 0; i < 10; ++i)
        {
            _ShelterPopupList.items.Add(_ShelterName + i.ToString());
        }
        _ShelterPopupList.selection = _ShelterPopupList.items[0];

        _WavePopupList.items.Clear();
        for (int i = 0; i < 10; ++i)
        {
            _WavePopupList.items.Add(i.ToString());
        }
        _WavePopupList.selection = _WavePopupList.items[0];

        // The camera label starts highlighted, matching the Scroll setting that OnSetScroll and
        // SetModeChange select.
        _CameraLabel.color = Color.green;
    }

    public void Dispose()
    {
        _DidCreate = null;
        _DidSave = null;
        _DidLoad = null;
        _DidReroute = null;
        _DidSettings = null;
    }

    /// <summary>
    /// Registers the handlers that the button methods below invoke. Each is null-checked before
    /// use, so any of them may be null.
    /// </summary>
    public void EntryCallBack(Action<int> didCreate, Action<string> didSave, Action<string> didLoad, Action didReroute, Action didSettings, Action<int> didSetEdit)
    {
        _DidCreate = didCreate;
        _DidSave = didSave;
        _DidLoad = didLoad;
        _DidReroute = didReroute;
        _DidSettings = didSettings;
        _DidSetEdit = didSetEdit;
    }

    public void SetModeChange(MultiMapMenuModel.EMode mode)
    {
        // Every mode switch first resets the edit tool to Scroll.
        if (_DidSetEdit != null)
            _DidSetEdit((int)MultiMapEditModel.EditSetting.Scroll);

        switch (mode)
        {
            case MultiMapMenuModel.EMode.View:
                _MenuRoot.SetActive(true);
                _EditRoot.SetActive(false);
                _Camera3D.transform.localPosition = _ViewPos;
                _Camera3D.transform.localEulerAngles = _ViewAngles;

                _SettingLabel.text = "マップ編集";
                break;
            case MultiMapMenuModel.EMode.Edit:
                _MenuRoot.SetActive(false);
                _EditRoot.SetActive(true);
                _Camera3D.transform.localPosition = _EditPos;
                _Camera3D.transform.localEulerAngles = _EditAngles;

                _SettingLabel.text = "メイン画面";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount does not shrink while this loop
    /// runs and every existing child is reached.
    /// </summary>
    public void LoadShelterObject(MHMapInfo info)
    {
        for (int i = 0; i < _MapShelterPos.transform.childCount; ++i)
        {
            Destroy(_MapShelterPos.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < info.ShelterInfo.Count; ++i)
        {
            InstantiateShelterObject(info.ShelterInfo[i].Index, 
                                     info.ShelterInfo[i].ObjectIndex, 
                                     info.ShelterInfo[i].Position, 
                                     info.ShelterInfo[i].Angles, 
                                     info.ShelterInfo[i].Scale);
        }
    }

    public void InstantiateShelterObject(int index, int shelterIndex, Vector3 position, Vector3 angles, Vector3 scale)
    {
        // The prefab name is the shelter name plus shelterIndex; for example, 3 loads
        // "MultiHunt/Hunt/Shelter3".
        GameObject obj = Instantiate(MCSceneAssets.Load("MultiHunt/Hunt/" + _ShelterName + shelterIndex.ToString())) as GameObject;
        obj.transform.position = position;
        obj.transform.eulerAngles = angles;
        // A non-positive scale component keeps the prefab's own value: (0, 2, -1) on a prefab
        // scaled (1, 1, 1) becomes (1, 2, 1).
        if (scale.x <= 0.0f)
            scale.x = obj.transform.localScale.x;
        if (scale.y <= 0.0f)
            scale.y = obj.transform.localScale.y;
        if (scale.z <= 0.0f)
            scale.z = obj.transform.localScale.z;
        obj.transform.localScale = scale;
        // The world position is saved before reparenting and reapplied after it, so the object
        // stays where the caller placed it.
        Vector3 pos = obj.transform.position;
        MCUIManager.AddChild(_MapShelterPos, obj);
        obj.transform.position = pos;

        // GetShelterObjectInfo finds this attached component to read back each shelter's indices
        // and transform.
        var component = obj.AddComponent<MultiMapShelterInfo>();
        component.Init(index, shelterIndex);
    }

    public MultiMapShelterInfo[] GetShelterObjectInfo()
    {
        return (_MapShelterPos.GetComponentsInChildren<MultiMapShelterInfo>());
    }

    void Start()
    {

    }

    /// <summary>
    /// Update reads _Model, so Init must run first. In Edit mode input is not passed to the player
    /// model, so the camera holds the pose SetModeChange set.
    /// </summary>
    void Update()
    {
        if (_Model.Mode != MultiMapMenuModel.EMode.View)
        {
            return;
        }

        _PlayerModel.Update();
        _PlayerModel.LateUpdate();
    }

    string OpenFilePanel(string title)
    {
        return String.Empty;
    }

    void OnCreate()
    {
        if (_DidCreate != null)
            _DidCreate(_ShelterPopupList.items.FindIndex(item => item.Equals(_ShelterPopupList.textLabel.text)));
    }

    void OnSave()
    {
        string filePath = String.Empty;
        if (filePath.Length <= 0)
            return;

        if (_DidSave != null)
        {
            // The path has the form folder/ID_wave.mbytes, the same layout OnLoad splits apart.
            string path = filePath + "/" + _InputOperationID.label.text + "_" + _WavePopupList.textLabel.text + ".mbytes";
            _DidSave(path);
        }
    }

    void OnLoad()
    {
        string filePath = OpenFilePanel("ファイルを指定");
        if (filePath.Length <= 0)
            return;
        var extension = Path.GetExtension(filePath);
        if (!extension.Equals(".mbytes"))
            return;

        // The name must split on '_' into exactly two parts. "12_3" sets ID 12 and wave 3, while
        // "12_3_x" stops the load before the callback.
        string[] fileName = Path.GetFileNameWithoutExtension(filePath).Split('_');
        if (fileName.Length == 2)
        {
            _InputOperationID.text = fileName[0];
            _WavePopupList.textLabel.text = fileName[1];
        }
        else
            return;

        if (_DidLoad != null)
            _DidLoad(filePath);
    }

    void OnReroute()
    {
        if (_DidReroute != null)
            _DidReroute();
    }

    void OnSettings()
    {
        if (_DidSettings != null)
            _DidSettings();
    }

    /// <summary>
    /// Green marks the active tool and white the others.
    /// </summary>
    void SetLabelColor(UILabel label, bool isOn)
    {
        if (isOn)
            label.color = Color.green;
        else
            label.color = Color.white;
    }

    /// <summary>
    /// Each tool handler highlights its own label, clears the rest and reports its EditSetting
    /// through the edit callback.
    /// </summary>
    void OnSetPop()
    {
        SetLabelColor(_PopLabel, true);
        SetLabelColor(_BanMoveLabel, false);
        SetLabelColor(_UplandLabel, false);
        SetLabelColor(_RemoveLabel, false);
        SetLabelColor(_CameraLabel, false);

        if (_DidSetEdit != null)
            _DidSetEdit((int)MultiMapEditModel.EditSetting.Pop);
    }

    /// <summary>
    /// Unlike the other handlers, this one leaves _PopLabel as it is and flips _PopSettingLabel
    /// between its two texts on each press. The scene reacts to PopBird without changing the active
    /// tool.
    /// </summary>
    void OnSetPopSetting()
    {
        SetLabelColor(_BanMoveLabel, false);
        SetLabelColor(_UplandLabel, false);
        SetLabelColor(_RemoveLabel, false);
        SetLabelColor(_CameraLabel, false);

        if (_PopSettingLabel.text.Equals("鳥"))
        {
            _PopSettingLabel.text = "鳥以外";
        }
        else
        {
            _PopSettingLabel.text = "鳥";
        }
        if (_DidSetEdit != null)
            _DidSetEdit((int)MultiMapEditModel.EditSetting.PopBird);

    }

    void OnSetBanMove()
    {
        SetLabelColor(_PopLabel, false);
        SetLabelColor(_BanMoveLabel, true);
        SetLabelColor(_UplandLabel, false);
        SetLabelColor(_RemoveLabel, false);
        SetLabelColor(_CameraLabel, false);

        if (_DidSetEdit != null)
            _DidSetEdit((int)MultiMapEditModel.EditSetting.BanMove);
    }

    void OnSetUpland()
    {
        SetLabelColor(_PopLabel, false);
        SetLabelColor(_BanMoveLabel, false);
        SetLabelColor(_UplandLabel, true);
        SetLabelColor(_RemoveLabel, false);
        SetLabelColor(_CameraLabel, false);

        if (_DidSetEdit != null)
            _DidSetEdit((int)MultiMapEditModel.EditSetting.Upland);
    }

    void OnSetRemove()
    {
        SetLabelColor(_PopLabel, false);
        SetLabelColor(_BanMoveLabel, false);
        SetLabelColor(_UplandLabel, false);
        SetLabelColor(_RemoveLabel, true);
        SetLabelColor(_CameraLabel, false);

        if (_DidSetEdit != null)
            _DidSetEdit((int)MultiMapEditModel.EditSetting.Remove);
    }

    void OnSetScroll()
    {
        SetLabelColor(_PopLabel, false);
        SetLabelColor(_BanMoveLabel, false);
        SetLabelColor(_UplandLabel, false);
        SetLabelColor(_RemoveLabel, false);
        SetLabelColor(_CameraLabel, true);

        if (_DidSetEdit != null)
            _DidSetEdit((int)MultiMapEditModel.EditSetting.Scroll);
    }
}
