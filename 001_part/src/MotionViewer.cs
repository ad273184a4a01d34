/*
 * Lists every clip on the assigned Animation and shows a button for each; Start fills the list
 * once, and OnGUI redraws the buttons on each GUI event.
 */
using UnityEngine;

public class MotionViewer : MonoBehaviour
{
	public Animation CharAni;
	
	private UnityScript.Lang.Array aniList;
	private Vector2 scrollPosition;
	
	// Use this for initialization
	void Start () 
	{
		CharAni.animation.Stop();
		aniList = new UnityScript.Lang.Array();
		foreach (AnimationState eachAniList1 in CharAni.animation){
			aniList.Push(eachAniList1);
		}
	}

	public void OnGUI() 
	{
		// The scroll view is a third of the screen wide and full height, so long clip lists can
		// scroll.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition,GUILayout.Width(Screen.width/3),GUILayout.Height(Screen.height));
		foreach (AnimationState eachAniList2 in aniList) {
			if (GUILayout.Button(eachAniList2.name)) {
				CharAni.animation.Stop ();
				CharAni.animation.Play (eachAniList2.name);
			}
		}
		
		
		GUILayout.EndScrollView ();
	}
	
}
