using UnityEngine;

// デバッグセレクトモデル
public class UIDebugSelectorModel : MonoBehaviour
{}
