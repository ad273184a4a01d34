/*
 * Shows the UIRubble event prefab, which already carries this component, and links its rubble
 * effect and time bar. Init anchors through the base class, then looks both up in the children and
 * initialises them, passing the effect the first child UIPanel's transform. SetDebriInfo lets the
 * effect pick a face and applies the returned sprite name through AtlasLoader. Dispose raises
 * DidClose before clearing it and destroying the object.
 */
using UnityEngine;
using System;

public class MUIRubble : IEventUI, IDisposable
{
    public event Action DidClose;
    [SerializeField]
    private MUIDirectionRubbleMng m_Effect;
    public MUIDirectionRubbleMng Effect { get { return m_Effect; } }
    [SerializeField]
    private MUIDirectionTimeBar m_Timer;
    public  MUIDirectionTimeBar Timer { get { return m_Timer; } }

    [SerializeField]
    private UISprite _Sprite;
    //---------------------------------------------------

    public static MUIRubble Open(Camera anchorTarget)
    {
        GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Mission/Effect/UIRubble")) as GameObject;
        // GetComponent is used instead of AddComponent, so the prefab must carry MUIRubble with
        // _Sprite set in its serialized fields.
        MUIRubble result = obj.GetComponent<MUIRubble>();
        result.Init(anchorTarget);

        return result;
    }
    public static void Close()
    {
        MUIRubble obj = GameObject.FindObjectOfType(typeof(MUIRubble)) as MUIRubble;
        if (obj == null)
        {
            return;
        }

        obj.Dispose();
    }
    public void Dispose()
    {
        if (DidClose != null)
        {
            DidClose();
        }
        DidClose = null;

        GameObject.Destroy(gameObject);
    }

    public void Undisp()
    {
        UISprite[] sprite = base.GetComponentsInChildren<UISprite>();
        foreach (UISprite spr in sprite)
        {
            spr.enabled = false;
        }
    }

    protected override void Init(Camera anchorTarget)
    {
        base.Init( anchorTarget );

        // These lookups replace whatever was serialized in m_Effect and m_Timer.
        m_Effect = transform.GetComponentInChildren<MUIDirectionRubbleMng>();
        m_Timer  = transform.GetComponentInChildren<MUIDirectionTimeBar>();

        m_Effect.Init( transform.GetComponentInChildren<UIPanel>().transform );
        m_Timer.Init();
    }

    public void SetDebriInfo( MissionDebriInfo info )
    {
        string spriteName = m_Effect.SetFace( info );

        var atlasLoader = GetComponent<AtlasLoader>();

        // The widget is found by the name of _Sprite's GameObject. When AtlasLoader has none,
        // SetFace has still run but the sprite name is not applied.
        var widgetObj = atlasLoader.GetObjet(_Sprite.gameObject.name);
        if (widgetObj == null)
            return;

        widgetObj._SpriteName = spriteName;
    }

    void Start()
    {
	}
	void Update()
    {
	}
}
