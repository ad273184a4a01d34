/*
 * Loads the limited hunt atlas for the event icon and points the EventIcon sprite at it. When a
 * UILocalize component is present, it sets the sprite name from that key. didEnd is called whether
 * or not the load succeeded.
 */
using System;
using UnityEngine;

public class HomeUIEventHunt : MCView
{
	public void Init(Action didEnd)
	{
		InitInternalSprite();
		ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas("At_limited_hunt", false, delegate(UIAtlas atlas)
		{
			if (atlas != null)
			{
				Sprites["EventIcon"].atlas = atlas;
				UILocalize component = Sprites["EventIcon"].gameObject.GetComponent<UILocalize>();
				if (component != null)
				{
					Sprites["EventIcon"].spriteName = Localization.Localize(component.key);
				}
				if (didEnd != null)
				{
					didEnd();
				}
			}
			else if (didEnd != null)
			{
				didEnd();
			}
		});
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
