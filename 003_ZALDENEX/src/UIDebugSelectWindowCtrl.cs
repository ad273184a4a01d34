using UnityEngine;

// ウィンドウ本体であり、コンテンツが作られる。
public class UIDebugSelectWindowCtrl : MonoBehaviour
{}
