using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The direction cursors round the sight of the hunt: each live enemy off the screen gets a cursor
/// turned towards it, an attack cursor when it is attacking, and the cursor shows the break
/// sprite while the enemy can be broken.
/// </summary>
public class UIDirCursorMng
{
	private const string CURSOR_PATH = "Panel/Sight/dir_cursor_";
	private const string CURSOR_ATTACK_PATH = "Panel/Sight/dir_cursor_attack_";

	private List<UIDirCursor> m_Cursors = new List<UIDirCursor>();
	private List<UIDirCursorAttack> m_AttackCursors = new List<UIDirCursorAttack>();
	private bool m_Valid;

	/// <summary>
	/// Takes the cursors the sight holds (dir_cursor_1.., dir_cursor_attack_1..) and turns them on.
	/// Stages with a gimmick keep the same cursors.
	/// </summary>
	public void Init(int stageGimmick)
	{
		m_Cursors.Clear();
		m_AttackCursors.Clear();
		for (int i = 0; GameObject.Find(CURSOR_PATH + (i + 1)) != null; i++)
		{
			UIDirCursor cursor = new UIDirCursor();
			cursor.Init(i);
			m_Cursors.Add(cursor);
		}
		for (int i = 0; GameObject.Find(CURSOR_ATTACK_PATH + (i + 1)) != null; i++)
		{
			UIDirCursorAttack cursor = new UIDirCursorAttack();
			cursor.Init(i);
			m_AttackCursors.Add(cursor);
		}
		m_Valid = true;
	}

	/// <summary>
	/// Hides every cursor and stops updating them (the hunt ended or a direction took the screen).
	/// </summary>
	public void Invalid()
	{
		m_Valid = false;
		foreach (UIDirCursor cursor in m_Cursors)
		{
			cursor.Exec(false, 0f, false);
		}
		foreach (UIDirCursorAttack cursor in m_AttackCursors)
		{
			cursor.Exec(false, 0f, false);
		}
	}

	/// <summary>
	/// Points the cursors at the enemies off the screen; called every frame of the hunt.
	/// </summary>
	public void Exec()
	{
		if (!m_Valid)
		{
			return;
		}
		Camera camera = Camera.main;
		int normal = 0;
		int attack = 0;
		if (camera != null)
		{
			foreach (HEnemyBase enemy in Object.FindObjectsOfType<HEnemyBase>())
			{
				if (enemy.IsDead() || enemy.Viewing)
				{
					continue;
				}
				Vector3 dir = camera.transform.InverseTransformDirection(enemy.transform.position - camera.transform.position);
				float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
				if (enemy.IsEnemyTargetAttack() && attack < m_AttackCursors.Count)
				{
					m_AttackCursors[attack++].Exec(true, angle, enemy.IsBreak());
				}
				else if (normal < m_Cursors.Count)
				{
					m_Cursors[normal++].Exec(true, angle, enemy.IsBreak());
				}
			}
		}
		for (int i = normal; i < m_Cursors.Count; i++)
		{
			m_Cursors[i].Exec(false, 0f, false);
		}
		for (int i = attack; i < m_AttackCursors.Count; i++)
		{
			m_AttackCursors[i].Exec(false, 0f, false);
		}
	}
}
