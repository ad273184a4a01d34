// Replacement for NGUI 2.x UIButtonSound: the sound settings of a button (there is no audio output here).
using UnityEngine;

/// <summary>
/// Sound a button plays on click; the game only switches these components on and off. Holds the volume and pitch.
/// </summary>
public class UIButtonSound : MonoBehaviour
{
	public float volume = 1f;
	public float pitch = 1f;
}
