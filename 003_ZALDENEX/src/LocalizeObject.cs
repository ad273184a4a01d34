using UnityEngine;

/// <summary>
/// 言語設定切り替え用 オブジェクト切り替えクラス
/// </summary>
public class LocalizeObject : MonoBehaviour
{
	[SerializeField]
	private GameObject _Japanese;	// 日本語版表示オブジェクト
	[SerializeField]
	private GameObject _English;	// 英語版表示オブジェクト

	// 作成時操作
	private enum CreateConfig
	{
		PositionZero,	// ローカルポジション０固定
		ScaleOne,		// ローカルスケールを１固定
	}

	// 作成時操作
	[SerializeField]
	private CreateConfig[] _CreateConfig = new CreateConfig[]{ CreateConfig.PositionZero, CreateConfig.ScaleOne };

	/// <summary>
	/// 現在のインスタンス
	/// </summary>
	public GameObject Instance { get; set; }

	/// <summary>
	/// オブジェクト本体の取得
	/// 現在のローカライズ設定から、初期言語設定に合致したものを返す
	/// </summary>
	public GameObject Object
	{
		get
		{
			// Only Japanese and English have an object; any other starting language yields null,
			// so Create returns null and Instance stays null.
			switch( Localization.instance.StartingLanguage )
			{
			case NCLanguage.Japanese:
				return _Japanese;
			case NCLanguage.English:
				return _English;
			default:
				break;
			}
			return null;
		}
	}

	/// <summary>
	/// オブジェクトを作成して返す
	/// </summary>
	/// <returns>オブジェクト</returns>
	public GameObject Create()
	{
		if( Object == null )
			return null;	// nullオブジェクトならできません

		// The name is copied from the source so the clone does not carry Unity's "(Clone)" suffix.
		GameObject ret = GameObject.Instantiate( Object ) as GameObject;
		// 親設定
		ret.transform.parent = transform;
		ret.name = Object.name;

		// 作成時操作処理
		foreach( var it in _CreateConfig )
		{
			switch( it )
			{
			case CreateConfig.PositionZero:
				ret.transform.localPosition = Vector3.zero;
				break;
			case CreateConfig.ScaleOne:
				ret.transform.localScale = Vector3.one;
				break;
			default:
				break;
			}
		}

		return ret;
	}

	// Use this for initialization
	void Awake()
	{
		// 動作可能なときだけ動く
		if( enabled )
		{
			// Runs in Awake only when the component is enabled, so a disabled component never
			// creates an instance.
			Instance = Create();
		}
	}

	void Start( )
	{
	
	}
	
	// Update is called once per frame
	void Update( )
	{
	
	}
}
