using UnityEngine;

// ウィンドウコンテンツクラス継承クラス
public class UIDebugSelectWndContent : IDebugSelectContents
{
}
