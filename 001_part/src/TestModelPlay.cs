/*
 * Finds Test_en01_model at startup and shows two rows of buttons at the bottom of the screen, each
 * playing one named clip on that object's Animation.
 */
using UnityEngine;

public class TestModelPlay : MonoBehaviour
{
	
	public GameObject Charcter;
	
	// Use this for initialization
	void Start ()
	{
		// Overwrites any Inspector value; GameObject.Find returns null if no active object has
		// that name.
		Charcter = GameObject.Find ("Test_en01_model");
	}
	
	public void OnGUI()
	{
		GUILayout.BeginArea (new Rect (0,Screen.height-105,Screen.width,105));
		// Row one at y 0 holds idle, move and attack clips; row two at y 35 holds the damage and
		// dead clips, spaced 70 pixels apart.
		if(GUI.Button(  new Rect (5,0,65,30),"idle1"))Charcter.animation.Play("Test_en01_idle01");
		if(GUI.Button(  new Rect (75,0,65,30),"idle2"))Charcter.animation.Play("Test_en01_idle02");
		if(GUI.Button(  new Rect (145,0,65,30),"walk"))Charcter.animation.Play("Test_en01_move01");
		if(GUI.Button(  new Rect (215,0,65,30),"run"))Charcter.animation.Play("Test_en01_move02");
		if(GUI.Button(  new Rect (285,0,65,30),"attack1"))Charcter.animation.Play("Test_en01_attack01");
		if(GUI.Button(  new Rect (355,0,65,30),"attack2"))Charcter.animation.Play("Test_en01_attack02");
		if(GUI.Button(  new Rect (5,35,65,30),"damage1"))Charcter.animation.Play("Test_en01_damage01");
		if(GUI.Button(  new Rect (75,35,65,30),"damage2"))Charcter.animation.Play("Test_en01_damage02");
		if(GUI.Button(  new Rect (145,35,65,30),"damage3"))Charcter.animation.Play("Test_en01_damage03");
		if(GUI.Button(  new Rect (215,35,65,30),"damage4"))Charcter.animation.Play("Test_en01_damage04");
		if(GUI.Button(  new Rect (285,35,65,30),"dead1"))Charcter.animation.Play("Test_en01_dead01");
		if(GUI.Button(  new Rect (355,35,65,30),"dead2"))Charcter.animation.Play("Test_en01_dead02");
		GUILayout.EndArea();
	}
}
