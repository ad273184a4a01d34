/*
 * On each left mouse click, steps through scenes 3D_Effect_test01 to 3D_Effect_test04 in a loop.
 */
using UnityEngine;

public class ScenesChange3OrMore : MonoBehaviour
{
		    void  Update() {
		        if (Input.GetMouseButtonDown (0)) {
		            if (Application.loadedLevelName == "3D_Effect_test01") {
		                Application.LoadLevel ("3D_Effect_test02");
		            }else if (Application.loadedLevelName == "3D_Effect_test02") {
		                Application.LoadLevel ("3D_Effect_test03");
		            }else if (Application.loadedLevelName == "3D_Effect_test03") {
		                Application.LoadLevel ("3D_Effect_test04");
		            }else {
		                Application.LoadLevel ("3D_Effect_test01");
		            }
		        }		        
		    }		    
		
}
