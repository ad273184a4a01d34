using UnityEngine;

/// <summary>
/// The count of enemies on the hunt field, kept up to date while the hunt runs.
/// </summary>
public class UIEnemyCount : MonoBehaviour
{
	[SerializeField] private UILabel _Label;

	private HEnemyEmitter m_Emitter;
	private bool m_IsUpdate;

	/// <summary>
	/// Whether the count follows the field (it stays as it is during card gets and the result).
	/// </summary>
	public void SetUpdate(bool isUpdate)
	{
		m_IsUpdate = isUpdate;
	}

	void Update()
	{
		if (!m_IsUpdate)
		{
			return;
		}
		if (m_Emitter == null)
		{
			m_Emitter = FindObjectOfType<HEnemyEmitter>();
		}
		if (m_Emitter != null && _Label != null)
		{
			_Label.text = m_Emitter.EnemyCount.ToString();
		}
	}
}
