using UnityEngine;

public class NonTimeScaleModelTest : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
		// NonTimeScaleAnimを追加
		var anim = gameObject.AddComponent<NonTimeScaleAnim>();
		// Init requires an Animation component on this object; the clip name must exist in it.
		anim.Init(GetComponent<Animation>());

		// 実行
		anim.Play("en01_attack01");
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
