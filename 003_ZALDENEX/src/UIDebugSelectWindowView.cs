using UnityEngine;

// ウィンドウビュークラス
public class UIDebugSelectWindowView : MonoBehaviour
{}
