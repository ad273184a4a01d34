using UnityEngine;

// デバッグセレクトビュー
public class UIDebugSelectorView : MonoBehaviour
{}
