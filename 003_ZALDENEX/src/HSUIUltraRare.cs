using UnityEngine;

// ウルトラレア情報
public class HSUIUltraRare : MCView
{
	// 構築
	public static HSUIUltraRare Open(GameObject addObj, int urHuntMissedCount)
	{
		HSUIUltraRare obj = addObj.AddComponent<HSUIUltraRare>();
		obj.Init(urHuntMissedCount);

		return obj;
	}

	public void Init(int urHuntMissedCount)
	{
		// This deactivates the whole host object passed to Open, not just this component.
		gameObject.SetActive(false);	// 使ってない
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
