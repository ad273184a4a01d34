/*
 * Component whose Start and Update are both empty, so it has no runtime effect.
 */
using UnityEngine;

public class SceneMultiPlayResult : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
