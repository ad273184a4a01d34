/*
 * A MonoBehaviour that adds no fields or behaviour of its own.
 */
using UnityEngine;

public class UIDebugSelector : MonoBehaviour
{}
