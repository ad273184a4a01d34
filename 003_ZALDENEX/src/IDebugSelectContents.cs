using UnityEngine;

// デバッグセレクトウィンドウのコンテンツ
public class IDebugSelectContents : MonoBehaviour
{}
