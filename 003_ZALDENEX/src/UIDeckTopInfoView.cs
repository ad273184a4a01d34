/*
 * Shows a deck's name and average attack on the deck page and lets the player rename the deck.
 * Init stores the tutorial type and the callbacks, fills the labels and, during an unfinished
 * tutorial, disables the rename button. Pressing the rename button asks the page to lock other
 * controls. Editing then runs through the device's on-screen keyboard in a coroutine, or through a
 * UI input field where that keyboard is unsupported. Both paths apply the same rules: a name over
 * 16 characters is trimmed to the label's width, an empty name falls back to the deck's default
 * name, and any other text must pass a text check before the label changes and the decided name is
 * reported.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



/// <summary>
/// デッキ情報表示基本ビュー
/// </summary>
public class UIDeckTopInfoView : UIDeckBase 
{
	///////////////////////////////////////////////////////////////////
	// 定数
	///////////////////////////////////////////////////////////////////
	private const int NAME_MAX_ZENKAKU_LETTER_NUM = 16;  //デッキ名の最大文字数
	/// <summary>
	/// A hard cut applied in CheckNameTextLength before the width-based trim.
	/// NAME_MAX_ZENKAKU_LETTER_NUM (16) is the length that triggers trimming and also sets the
	/// width limit.
	/// </summary>
	private const int NAME_MAX_STRINGLENGTH = 32;  //デッキ名の文字列全体サイズの最大値(予備)



	///////////////////////////////////////////////////////////////////
	// public 関数
	///////////////////////////////////////////////////////////////////

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="deckInfo">デッキ情報</param>
	/// <param name="didLockOpration">操作ロックしてほしいとき呼ばれる</param>
	/// <param name="didDecideName">名前の決定確定を通知してほしい時によばれる</param>
	public void Init(DeckInfo deckInfo, UIDeckTopModel.ETutorial type, Action<bool> didLockOpration, Action<string> didDecideName)
	{
		InitInternalLabel(false);

		m_Type = type;
		m_DidLockOpration = didLockOpration;
		m_DidDecideName = didDecideName;
		UpdateDeckInfo( deckInfo );

		InitTutorial();
	}

	/// <summary>
	/// 後始末
	/// </summary>
	public void Dispose()
	{
		m_DidEditName = null;
		m_DidLockOpration = null;
		m_DidDecideName = null;
	}

	/// <summary>
	/// ボタンの有効無効切り替え
	/// </summary>
	public void SetButtonEnabled( bool bEnabled )
	{
		UIButtonExtension.SetEnable(_UIButtonName, bEnabled);
		SetButtonColor(_UIButtonName, bEnabled);
	}

	/// <summary>
	/// デッキ情報の更新
	/// </summary>
	/// <param name="deckInfo">デッキ情報</param>
	public void UpdateDeckInfo(DeckInfo deckInfo)
	{
		UpdateDeckInfo( deckInfo, false );
	}

	public void UpdateDeckInfo(DeckInfo deckInfo, bool force)
	{
		if( deckInfo == null )
		{
			Labels["Label_DeckName"].text = string.Empty;
			Labels["Label_HeikinAP"].text = "0";
			return;
		}

		// While the tutorial is running, a non-forced update shows only part of the data and does
		// not store the last or default names. In the field tutorial only the name is shown, so
		// the average keeps the zero set by InitTutorial. In the arena tutorial with an arena
		// deck, the name is shown with a zero average.
		if( !TutorialMng.Inst.IsEnd && !force )
		{
			if( m_Type == UIDeckTopModel.ETutorial.eField )
			{
				Labels["Label_DeckName"].text = deckInfo.DeckName;
				return;
			}
			else if( deckInfo.IsArena && m_Type == UIDeckTopModel.ETutorial.eArena )
			{
				Labels["Label_DeckName"].text = deckInfo.DeckName;
				Labels["Label_HeikinAP"].text = "0";
				return;
			}
		}


		// Stored for the empty-input fallback used by both edit paths.
		m_DefaultDeckName = deckInfo.DefaultDeckName;

		//編集前デッキ名を一時保存
		m_LastDeckName = deckInfo.DeckName;

		//デッキ名前反映
		Labels["Label_DeckName"].text = deckInfo.DeckName;

		//平均AP計算
		Labels["Label_HeikinAP"].text = deckInfo.GetDeckAttackAverage().ToString();
	}




	///////////////////////////////////////////////////////////////////
	// private 関数
	///////////////////////////////////////////////////////////////////

	/// <summary>
	/// デッキ名編集ボタン押し込み
	/// </summary>
	void OnClick_DeckNameEdit()
	{
		//編集中は戦闘開始出来ないように操作止める
		if( m_DidLockOpration != null )
		{
			// The lock is released by OnEditInputData, which is reached through m_DidEditName, or
			// directly after a successful keyboard edit.
			m_DidLockOpration(true);
		}

		//押し込んだ時点のデッキ名を保存
		m_LastDeckName = Labels["Label_DeckName"].text;

		//デッキの編集を通知する
		m_DidEditName = OnEditInputData;

		//キーボード入力サポートあり
		if(TouchScreenKeyboard.isSupported)
		{
			// The coroutine opens the keyboard with the current label text and waits for it to
			// close.
			StartCoroutine("ExecEditName");
		}
		//キーボード入力サポートなし
		else
		{
			//テストように、キーボード入力サポートがなくても直接編集できるようにする。

			//取得/生成
			UIInput input = _InputObject.GetComponent<UIInput>();
			// Reuses an existing UIInput on _InputObject and adds one only the first time, so
			// repeated presses don't stack components.
			if(input == null)
			{
				input = _InputObject.AddComponent<UIInput>();
			}

			input.label = Labels["Label_DeckName"];
			input.defaultText = Labels["Label_DeckName"].text;
			input.eventReceiver = this.gameObject;
			// Submitting the field calls ExecEditNameForUnity, which applies the same length,
			// empty-name and text-check rules as the keyboard path.
			input.onSubmit = ExecEditNameForUnity;
			input.selected = true;
		}
	}

	/// <summary>
	/// 名前変更処理
	/// </summary>
	System.Collections.IEnumerator ExecEditName()
	{
		TouchScreenKeyboard keyboard;
		keyboard = TouchScreenKeyboard.Open(Labels["Label_DeckName"].text, TouchScreenKeyboardType.Default);

		//入力が終了するのをまつ
		do
		{
			// Polls once per frame until the keyboard is done, cancelled or no longer active. A
			// keyboard that closes without being done or cancelled still goes through the checks
			// below with its text.
			yield return null;
		}
		while(!keyboard.done && !keyboard.wasCanceled && keyboard.active);

		//キーボードがキャンセル
		if( keyboard.wasCanceled )
		{
			if( m_DidEditName != null )
			{
				// Cancelling restores the name saved when the button was pressed, and
				// OnEditInputData releases the lock.
				m_DidEditName( m_LastDeckName );
			}
			yield break;
		}

		//入力の文字数が多かった時(文字数、ウィンドウサイズチェック)
		if( keyboard.text.Length > NAME_MAX_ZENKAKU_LETTER_NUM )
		{
			// For example, a 20-character name stays whole through the 32-character cut, then
			// loses trailing characters until its width fits the label.
			string renameText = CheckNameTextLength(keyboard.text);

			//デッキの編集をキャンセルする
			if( m_DidEditName != null )
			{
				m_DidEditName( renameText );
			}
			//名前の変更をアクションに返す
			if( m_DidDecideName != null )
			{
				m_DidDecideName( renameText );
			}
			yield break;
		}
		//入力文字数が0
		if( keyboard.text.Length <= 0 )
		{
			//デッキの編集をキャンセルする
			if( m_DidEditName != null )
			{
				// Empty input falls back to the default name that UpdateDeckInfo stored.
				m_DidEditName( m_DefaultDeckName );
			}
			//名前の変更をアクションに返す
			if( m_DidDecideName != null )
			{
				m_DidDecideName( m_DefaultDeckName );
			}
			yield break;
		}

		// テキストチェック
		if(!TextProcessing.TextCheck(keyboard.text, OnEditInputData ))
		{
			yield break;
		}

		//問題なければラベルを更新
		Labels["Label_DeckName"].text = keyboard.text;

		//名前の変更をアクションに返す
		if( m_DidDecideName != null )
		{
			m_DidDecideName( keyboard.text );
		}


		if( m_DidLockOpration != null )
		{
			m_DidLockOpration(false);
		}
	}

	/// <summary>
	/// キーボード入力後の名前決定イベント呼び出し用
	/// </summary>
	/// <param name="submitText">入力文字</param>
	void ExecEditNameForUnity( string submitText )
	{
		//入力の文字数が多かった時(文字数、ウィンドウサイズチェック)
		if( submitText.Length > NAME_MAX_ZENKAKU_LETTER_NUM )
		{
			string renameText = CheckNameTextLength(submitText);
			//デッキの編集をキャンセルする
			if( m_DidEditName != null )
			{
				m_DidEditName( renameText );
			}
			//名前の変更をアクションに返す
			if( m_DidDecideName != null )
			{
				m_DidDecideName( renameText );
			}
			return;
		}
		//入力文字数が0
		if( submitText.Length <= 0 )
		{
			//デッキの編集をキャンセルする
			if( m_DidEditName != null )
			{
				m_DidEditName( m_DefaultDeckName );
			}
			//名前の変更をアクションに返す
			if( m_DidDecideName != null )
			{
				m_DidDecideName( m_DefaultDeckName );
			}
			return;
		}

		// テキストチェック
		if( !TextProcessing.TextCheck( submitText, OnEditInputData ) )
		{
			return;
		}

		//問題なければラベルを更新
		Labels["Label_DeckName"].text = submitText;

		//名前の変更をアクションに返す
		if( m_DidDecideName != null )
		{
			m_DidDecideName( submitText );
		}
	}

	/// <summary>
	/// デッキ名の文字数制限
	/// </summary>
	/// <param name="nameOrigin">元の名前</param>
	/// <returns>文字数以内に収めた名前</returns>
	public string CheckNameTextLength( string nameOrigin )
	{
		//nullの場合はnullを返す
		if( nameOrigin == null )
		{
			return null;
		}

		//文字列全体を32文字に強制的に切る
		if( nameOrigin.Length > NAME_MAX_STRINGLENGTH )
		{
			nameOrigin = nameOrigin.Substring( 0, NAME_MAX_STRINGLENGTH );
		}

		//ウィンドウサイズ内に文字が収まってるかチェック
		float nLabelScale = (Labels["Label_DeckName"].gameObject.transform.localScale.x);
		// The allowed width is the label's x scale times 16. For example, a scale of 20 gives a
		// limit of 320, and a name that measures 350 loses one trailing character per pass until
		// GetTextWidth reports 320 or less.
		float fMaxClamSize = (nLabelScale * NAME_MAX_ZENKAKU_LETTER_NUM);
		float fNameSize = Labels["Label_DeckName"].GetTextWidth(nameOrigin );
		if( !String.IsNullOrEmpty(nameOrigin) )
		{
			while( fNameSize > fMaxClamSize )
			{
				nameOrigin = nameOrigin.Substring( 0, nameOrigin.Length - 1 );
				fNameSize = Labels["Label_DeckName"].GetTextWidth( nameOrigin );
			}
		}
		return nameOrigin;
	}

	/// <summary>
	/// 入力欄をとじた時によばれる
	/// </summary>
	void OnEditInputData()
	{
		// This form restores the name saved at the last button press, update or finished edit.
		OnEditInputData( m_LastDeckName );
	}

	/// <summary>
	/// 名前の編集をやめる
	/// </summary>
	void OnEditInputData( string submitText )
	{
		// Also updates the remembered name, so a later cancel restores this value.
		Labels["Label_DeckName"].text = submitText;
		m_LastDeckName = submitText;

		//操作を再び有効にする
		if( m_DidLockOpration != null )
		{
			m_DidLockOpration(false);
		}
	}


	/// <summary>
	/// チュートリアルの初期化
	/// </summary>
	private void InitTutorial()
	{
		if( TutorialMng.Inst.IsEnd )
		{
			return;
		}

		if( m_Type == UIDeckTopModel.ETutorial.eField )
		{
			Labels["Label_HeikinAP"].text = "0";
		}

		// During the tutorial the rename button is disabled and coloured as disabled;
		// SetButtonEnabled can turn it back on.
		UIButtonExtension.SetEnable(_UIButtonName, false);
		SetButtonColor(_UIButtonName, false);
	}


	/// <summary>
	/// Stays at this default until Init assigns the caller's tutorial type.
	/// </summary>
	private UIDeckTopModel.ETutorial m_Type = UIDeckTopModel.ETutorial.eMax;
	/// <summary>
	/// GameObject
	/// </summary>
	[SerializeField]
	GameObject _InputObject = null;

	/// <summary>
	/// ボタンオブジェクト
	/// </summary>
	[SerializeField]
	UIButton _UIButtonName = null;


	/// <summary>
	/// 編集中を通知するためのコールバック
	/// </summary>
	Action<string> m_DidEditName = null;

	/// <summary>
	/// 操作を有効無効にする時のコールバック
	/// </summary>
	Action<bool> m_DidLockOpration = null;

	/// <summary>
	/// デッキ名をきめた後コールバック
	/// </summary>
	Action<string> m_DidDecideName = null;

	/// <summary>
	/// 変更前のデッキ名格納用
	/// </summary>
	string m_LastDeckName = string.Empty;

	/// <summary>
	/// 編集前のデフォルト名
	/// </summary>
	string m_DefaultDeckName = string.Empty;
}
