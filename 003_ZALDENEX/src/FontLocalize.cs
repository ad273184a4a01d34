/*
 * Points the dynamic font of each registered dynamic UIFont at the Japanese or English Font. The
 * choice follows the localization's starting language and is made once, at Start, after which the
 * component removes itself.
 */
using UnityEngine;

/// <summary>
/// 多言語対応のため、各言語別でフォントを登録しておく.
/// 実行時にInit.Awake().Init()でフォントの指定を行う必要あり.
/// </summary>
public class FontLocalize : MonoBehaviour
{
    public UIFont[] _Font;
    public Font _Japanese;
    public Font _English;

    private void Init(NCLanguage language)
    {
        // If any of the three inspector references is unset, no font is changed; a language other
        // than Japanese or English also leaves the fonts as they are.
        if (_Font == null || _Japanese == null || _English == null) return;

        if (language == NCLanguage.Japanese) { this.SetFont(this._Japanese); }
        if (language == NCLanguage.English)  { this.SetFont(this._English); }
    }

    private void SetFont(Font dynamicFont)
    {
        foreach( var v in this._Font )
        {
            if( v == null ) continue;
            // Null entries and non-dynamic UIFonts are skipped.
            if( !v.isDynamic ) continue;
            v.dynamicFont = dynamicFont;
        }
    }

    // Use this for initialization
    void Start ()
    {
        this.Init( Localization.instance.StartingLanguage );
		// The component destroys itself straight after, so this component does not re-apply the
		// font if the language changes later.
		Destroy(this);
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
