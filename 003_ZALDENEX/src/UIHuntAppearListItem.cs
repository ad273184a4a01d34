/*
 * Fills one page column of the appearing-card list with a title, a multi-line label of names and a
 * rarity icon for each heading line.
 */
using UnityEngine;

public class UIHuntAppearListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel     _Title;
	[SerializeField]
	private UILabel     _Names;
	[SerializeField]
	private UIAtlas     _atlas;
	[SerializeField]
	private UISprite    _sprBg;
	[SerializeField]
	private float       _Interval = 20f;
	[SerializeField]
	private float       _icnRareSpaceY = 8f;

	public void Init(string[] lines, string pageName, UIHuntAppearListModel model)
	{
		_Title.text = Localization.Localize("CARD_COLLECTION_NUMBER") + pageName;
		_Names.text = string.Empty;
		_sprBg.depth = 0;
		int rare = int.MinValue;
		for (int i = 0; i < lines.Length ; ++i) {
			rare = model.ParseRareMark(lines[i]);
			// A heading line becomes an icon plus an empty label line, so the icon lines up with
			// its row. Lines [heading 0, A, B] give one icon at row 0 and a label with a blank
			// first row followed by A and B.
			if (rare == int.MinValue) {
				_Names.text += lines[i] + "\n";
			} else {
				CreateSprite(rare, i);
				_Names.text += "\n";
			}
		}
		if (!string.IsNullOrEmpty(_Names.text)) {
			// Drops the newline that was added after the last line.
			_Names.text = _Names.text.Remove(_Names.text.Length - 1);
		}
	}

	public float GetWidth()
	{
		return Mathf.Max(_Names.GetTextWidth(true, UIFont.SymbolStyle.None),_Title.GetTextWidth(true, UIFont.SymbolStyle.None)) + _Interval ;
	}

	private UISprite CreateSprite(int rare, int line)
	{
		GameObject obj = new GameObject();
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
		obj.transform.localScale = Vector3.one;

		UISprite sprite = obj.AddComponent<UISprite>();
		sprite.atlas = _atlas;
		sprite.spriteName = "Mark_rare" + (rare + 1);
		sprite.MakePixelPerfect();
		sprite.pivot = UIWidget.Pivot.TopLeft;
		// The icon sits at the label's position, moved down by the label's y scale for each row,
		// up by _icnRareSpaceY and shifted by Vector3.back; rarity 0 uses sprite Mark_rare1.
		sprite.transform.localPosition = _Names.transform.localPosition + Vector3.down * _Names.transform.localScale.y * line + Vector3.up * _icnRareSpaceY + Vector3.back;
		sprite.depth = _sprBg.depth + 1;

		return sprite;
	}
	void Start()
	{
	}

	void Update()
	{
	}
}
