using UnityEngine;

/// <summary>
/// The full-screen fade between scenes and steps (GraphicsMng.Inst.Fade): the fade of FadeInOut,
/// drawn above the UI camera of the current scene.
/// </summary>
public class FadeCtrl : FadeInOut
{
	/// <summary>
	/// True while a fade runs.
	/// </summary>
	public bool isFade { get { return !End; } }

	/// <summary>
	/// Draw depth of the fade, kept above the current scene's UI camera.
	/// </summary>
	public float Depth { get; private set; }

	/// <summary>
	/// Puts the fade above the UI camera of the scene just set up.
	/// </summary>
	public void SetDepth()
	{
		SceneBase scene = GameMng.Inst.Scene;
		if (scene != null && scene.UICam != null)
		{
			Depth = scene.UICam.depth + 1f;
		}
	}
}
