using UnityEngine;

public class ScaleMaintenance : MonoBehaviour
{
	private Vector3	_AwakeScale = Vector3.one;

	/// <summary>
	/// Keeps the scale from Awake so changes made before the first frames get undone.
	/// </summary>
	void Awake()
	{
		_AwakeScale = transform.localScale;
	}

	// Use this for initialization
	void Start()
	{
		Scaling();
	}
	
	// Update is called once per frame
	void Update()
	{
		Scaling();
		enabled = false;
	}

	private void Scaling()
	{
		this.transform.localScale = _AwakeScale;
	}
}
