/*
 * Shows a card's stats before and after a merge in a panel loaded from the Merge/MUIResultParams
 * asset. Open first disposes any panel already in the scene, then instantiates the prefab,
 * attaches this component and calls Init. Init resets the slider, slides and fades the panel in,
 * and hands the anchor the caller's UI camera. When card data is present, Init also fills the
 * labels. SetParam looks up labels by the Before_ or After_ prefix plus a stat name, so the
 * prefab's labels must carry those exact keys.
 */
using System;
using UnityEngine;

public class MUIResultParams : MCView, IDisposable
{
    /// <summary>
    /// Prefix for the label keys that show the merged values; before supplies the prefix for the
    /// pre-merge ones.
    /// </summary>
    private string after
    {
        get { return "After_"; }
    }

    private string before
    {
        get { return "Before_"; }
    }

    private UISlider m_Slider;
    private TweenPosition m_Tp;
    private TweenAlpha m_Ta;

    /// <summary>
    /// Clears an existing panel before creating a new one, then returns the already-initialised
    /// component to the caller.
    /// </summary>
    public static MUIResultParams Open(Camera uiCamera, MergeCardInfo card)
    {
        Close();

        GameObject res = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Merge/MUIResultParams")) as GameObject;
        MUIResultParams ui = res.AddComponent<MUIResultParams>();
        ui.Init(uiCamera, card);
        return ui;
    }

    public static void Close()
    {
        // FindObjectOfType returns one matching instance, so each call disposes at most one panel.
        MUIResultParams ui = UnityEngine.Object.FindObjectOfType(typeof(MUIResultParams)) as MUIResultParams;

        if (ui == null)
        {
            return;
        }

        ui.Dispose();
    }

    /// <summary>
    /// Destroys the whole instantiated prefab, not just this component; Unity carries out the
    /// destruction at the end of the current frame.
    /// </summary>
    public void Dispose()
    {
        //release
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public void Init(Camera uiCamera, MergeCardInfo card)
    {
        // Must run before SetParam, which reads the Labels entries this fills.
        InitInternalLabel(false);


        //スライダー
        this.m_Slider = this.transform.GetComponentInChildren<UISlider>();
        // Starts empty so that a panel without card data shows no experience.
        this.m_Slider.sliderValue = 0f;

        //Panel
        Vector3 to = this.transform.FindChild("Anchor/Panel").gameObject.transform.localPosition;
        // The laid-out position is the tween target and the start sits 50 units to its left, so
        // the panel slides right into place over 0.3 seconds while the alpha tween fades it from 0
        // to 1.
        Vector3 from = to;
        from.x -= 50;

        this.m_Tp = this.transform.FindChild("Anchor/Panel").gameObject.AddComponent<TweenPosition>();
        this.m_Tp.enabled = true;
        this.m_Tp.from = from;
        this.m_Tp.to = to;
        this.m_Tp.duration = 0.3f;
        this.m_Tp.method = UITweener.Method.EaseInOut;
        this.m_Tp.eventReceiver = this.gameObject;
        //--init
        this.m_Tp.Reset();
        // Reset rewinds to the from value before Play, so the slide always begins from the offset
        // position.
        this.m_Tp.Play(true);

        this.m_Ta = this.transform.FindChild("Anchor/Panel").gameObject.AddComponent<TweenAlpha>();
        this.m_Ta.enabled = true;
        this.m_Ta.from = 0f;
        this.m_Ta.to = 1f;
        this.m_Ta.duration = 0.3f;
        this.m_Ta.method = UITweener.Method.EaseInOut;
        this.m_Ta.eventReceiver = this.gameObject;
        //--init
        this.m_Ta.Reset();
        this.m_Ta.Play(true);

        // The anchor needs the caller's UI camera to place the panel on screen.
        this.transform.GetComponentInChildren<UIAnchor>().uiCamera = uiCamera;

        //カード情報があれば表示する
        if (card == null || card.IsNoData == true)
        {
            // With no card or empty card data, the labels keep their prefab text and the slider
            // stays at 0.
            return;
        }
        SetParam(card);
    }

    private void SetParam(MergeCardInfo card)
    {
        // Before_ labels read the nested card.Card values in yellow, while After_ labels read the
        // MergeCardInfo's own fields in green.
        this.Labels[this.before + "lv"].text = ColorLabel.GetColorText(ColorLabel.EColor.eYellow, this.GetNum(card.Card.Level));
        this.Labels[this.before + "type"].text = ColorLabel.GetColorText(ColorLabel.EColor.eYellow, CardDefine.GetPersonality(card.Card.Personality));
        this.Labels[this.before + "hp"].text = ColorLabel.GetColorText(ColorLabel.EColor.eYellow, this.GetNum(card.Card.HP));
        this.Labels[this.before + "mp"].text = ColorLabel.GetColorText(ColorLabel.EColor.eYellow, this.GetNum(card.Card.MP));
        this.Labels[this.before + "atk"].text = ColorLabel.GetColorText(ColorLabel.EColor.eYellow, this.GetNum(card.Card.Atk));
        this.Labels[this.before + "def"].text = ColorLabel.GetColorText(ColorLabel.EColor.eYellow, this.GetNum(card.Card.Def));
        this.Labels[this.before + "spd"].text = ColorLabel.GetColorText(ColorLabel.EColor.eYellow, this.GetNum(card.Card.Spd));
        this.Labels[this.before + "int"].text = ColorLabel.GetColorText(ColorLabel.EColor.eYellow, this.GetNum(card.Card.Int));

        this.Labels[this.after + "lv"].text = ColorLabel.GetColorText(ColorLabel.EColor.eGreen, this.GetNum(card.Level));
        this.Labels[this.after + "type"].text = ColorLabel.GetColorText(ColorLabel.EColor.eGreen, CardDefine.GetPersonality(card.Personality));
        this.Labels[this.after + "hp"].text = ColorLabel.GetColorText(ColorLabel.EColor.eGreen, this.GetNum(card.HP));
        this.Labels[this.after + "mp"].text = ColorLabel.GetColorText(ColorLabel.EColor.eGreen, this.GetNum(card.MP));
        this.Labels[this.after + "atk"].text = ColorLabel.GetColorText(ColorLabel.EColor.eGreen, this.GetNum(card.Atk));
        this.Labels[this.after + "def"].text = ColorLabel.GetColorText(ColorLabel.EColor.eGreen, this.GetNum(card.Def));
        this.Labels[this.after + "spd"].text = ColorLabel.GetColorText(ColorLabel.EColor.eGreen, this.GetNum(card.Spd));
        this.Labels[this.after + "int"].text = ColorLabel.GetColorText(ColorLabel.EColor.eGreen, this.GetNum(card.Int));

        // The UISlider value is a 0–1 fraction, so ExpRatio is applied as a share of the bar.
        this.m_Slider.sliderValue = card.ExpRatio;
    }

    /// <summary>
    /// Plain decimal text with no grouping, so 1234 becomes "1234".
    /// </summary>
    private string GetNum(int num)
    {
        return string.Format("{0}", num);
    }

    private void Start()
    {

    }

    private void Update()
    {

    }
}
