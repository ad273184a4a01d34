using UnityEngine;

/// <summary>
/// Flash shown when an ultra rare enemy is defeated; the enemy's effect destroys it when its
/// slow motion ends.
/// </summary>
public class UIUltraRareEffect : MonoBehaviour
{
	public static UIUltraRareEffect Open()
	{
		UIUltraRareEffect effect = PrefabView.Open<UIUltraRareEffect>( "Hunt/UI/UIUltraRareEffect" );
		foreach( Animation anim in effect.GetComponentsInChildren<Animation>( true ) )
		{
			anim.Play();
		}
		return effect;
	}
}
