using UnityEngine;

/// <summary>
/// Marks one collider of a multi hunt enemy: which enemy it belongs to and which region of the body
/// it is. The region comes from the collider object's name: the number at its end is the region
/// index, "head" in it marks the head and "body" the body.
/// </summary>
public class MHEnemyCollider : MonoBehaviour
{
	private byte m_EnemyIndex;
	private int m_RegionIndex;
	private bool m_IsHead;
	private bool m_IsBody;

	public byte EnemyIndex { get { return m_EnemyIndex; } }
	public int RegionIndex { get { return m_RegionIndex; } }
	public bool IsHead { get { return m_IsHead; } }
	public bool IsBody { get { return m_IsBody; } }

	public void Init(byte enemyIndex)
	{
		m_EnemyIndex = enemyIndex;
		string name = gameObject.name;
		string lower = name.ToLowerInvariant();
		m_IsHead = lower.Contains("head");
		m_IsBody = lower.Contains("body");

		int start = name.Length;
		while (start > 0 && char.IsDigit(name[start - 1]))
		{
			start--;
		}
		m_RegionIndex = (start < name.Length) ? int.Parse(name.Substring(start)) : CONFIG.ERR_INT_255;
	}
}
