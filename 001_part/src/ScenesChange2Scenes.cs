/*
 * Toggles between scenes test01 and test02 on each left mouse click; any other current scene loads
 * test01.
 */
using UnityEngine;

public class ScenesChange2Scenes : MonoBehaviour
{
		    void  Update(){
		        if (Input.GetMouseButtonDown (0)) {
		            if (Application.loadedLevelName == "test01") {
		                Application.LoadLevel ("test02");
		            }else {
		                Application.LoadLevel ("test01");
		            }
		        }		        
		    }
		    
}
