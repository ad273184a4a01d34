public struct BtnHuntSelectAnimationSetting
{
	public BtnHuntSelectAnimationSetting (float pointHideDurtion, float pointShowDuration, float buttonHideDuration, float buttonShowDuration, float buttonSlideDuration, UITweener.Method method) : this()
	{
		this.PointHideDuration = pointHideDurtion;
		this.PointShowDuration = pointShowDuration;
		this.ButtonHideDuration = buttonHideDuration;
		this.ButtonShowDuration = buttonShowDuration;
		this.ButtonSlideDuration = buttonSlideDuration;
		this.Method = method;
	}

	/// <summary>
	/// ポイント非表示アニメーション時間を取得
	/// </summary>
	/// <value>The duration of the point hide.</value>
	public float PointHideDuration { get; private set; }
	/// <summary>
	/// ポイント表示アニメーション時間を取得
	/// </summary>
	/// <value>The duration of the point show.</value>
	public float PointShowDuration { get; private set; }

	/// <summary>
	/// ボタン非表示アニメーション時間
	/// </summary>
	/// <value>The duration of the button hide.</value>
	public float ButtonHideDuration { get; private set; }
	/// <summary>
	/// ボタン表示アニメーション時間
	/// </summary>
	/// <value>The duration of the button show.</value>
	public float ButtonShowDuration { get; private set; }
	public float ButtonSlideDuration { get; private set; }

	/// <summary>
	/// ポイント非表示のディレイを取得
	/// </summary>
	/// <value>The point hide delay.</value>
	public float PointHideDelay { 
		get {
			return 0f;
		}
	}
	/// <summary>
	/// ポイント表示のディレイを取得
	/// </summary>
	/// <value>The point show delay.</value>
	public float PointShowDelay { 
		get {
			// Example with point hide 0.3, buttons 0.3 show delay: the points come back after 0 +
			// 0.3 + 0.3 + 0.2 = 0.8 seconds.
			return this.PointHideDelay + this.PointHideDuration + this.ButtonShowDelay + 0.2f;
		}
	}

	/// <summary>
	/// エリアボタン非表示のディレイ
	/// </summary>
	/// <value>The button hide delay.</value>
	public float ButtonHideDelay {
		// The buttons start hiding once the points have finished hiding.
		get {
			return this.PointHideDuration;
		}
	}
	/// <summary>
	/// エリアボタン表示のディレイ
	/// </summary>
	/// <value>The button show delay.</value>
	public float ButtonShowDelay {
		// Equals twice PointHideDuration, because ButtonHideDelay is PointHideDuration;
		// ButtonHideDuration is not used. Example: 0.3 gives 0.6.
		get {
			return this.PointHideDuration + this.ButtonHideDelay;
		}
	}

	/// <summary>
	/// アニメーションにかかる最大時間を取得
	/// </summary>
	/// <value>The total delay.</value>
	public float TotalDelay {
		get {
			// Sum of point hide, button show and point show durations; the extra delays and the
			// 0.2 seconds in PointShowDelay are not included.
			return this.PointHideDuration + this.ButtonShowDuration + this.PointShowDuration;
		}
	}
	public UITweener.Method Method { get; set; }
}
