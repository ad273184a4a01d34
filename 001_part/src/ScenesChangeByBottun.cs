/*
 * Shows four bottom-of-screen buttons that each load one 3D_Effect scene.
 */
using UnityEngine;

public class ScenesChangeByBottun : MonoBehaviour
{
	public void OnGUI()
	{
		GUILayout.BeginArea (new Rect (0,Screen.height-105,Screen.width,105));
		// Button rectangles are relative to the area, so y 45 puts them 60 pixels above the bottom
		// edge.
		if(GUI.Button(  new Rect (35,45,65,30),"NOMAL"))Application.LoadLevel("3D_Effect_test01");
		if(GUI.Button(  new Rect (105,45,65,30),"RARE"))Application.LoadLevel("3D_Effect_test02");
		if(GUI.Button(  new Rect (175,45,65,30),"S_RARE"))Application.LoadLevel("3D_Effect_test03");
		if(GUI.Button(  new Rect (245,45,65,30),"U_RARE"))Application.LoadLevel("3D_Effect_test04");
		GUILayout.EndArea();
	}
}
