using UnityEngine;

/// <summary>
/// Course button that passes its index to the scene when pressed.
/// </summary>
public class HSUICourseBtn : MonoBehaviour
{
	private SceneHuntSelect m_Scene;
	private int m_Idx;

	public void Init( SceneHuntSelect scene, int idx )
	{
		m_Scene = scene;
		m_Idx = idx;
		
		UIButtonMessage message = gameObject.AddComponent<UIButtonMessage>();
		message.target = gameObject;
		message.functionName = "Btn";
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	// ボタンが押された
	private void Btn()
	{
		m_Scene.PressCourseBtn( m_Idx );
	}
}
