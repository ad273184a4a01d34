/*
 * Builds a targetable break-point marker on an enemy. Init parents and scales it, wires its child
 * "Coli" collider to the enemy through HEnemyColi as a break point, and starts it hidden and
 * disabled. Each frame the marker turns to face the hunt camera when one was found.
 */
using UnityEngine;

public class HEnemyBreakPoint : MonoBehaviour
{
	private MeshRenderer[] m_MeshRenderer;

	private Animation m_Anim;

	private Collider m_Collider;

	private Camera m_Camera;

	private int m_ID;

	public void Init(GameObject parent, HEnemyBase enemyBase, int breakPointIdx, int id, float scale)
	{
		// If nothing exists at this path, m_Camera stays null and Update skips the facing step.
		GameObject gameObject = GameObject.Find("Hunt/First Person Controller/Main Camera");
		if (gameObject != null)
		{
			this.m_Camera = gameObject.GetComponent<Camera>();
		}
		ParentChild.MakeParentChild(parent, base.gameObject, Vector3.zero);
		base.transform.localScale *= scale;
		this.Init(enemyBase, breakPointIdx);
		this.m_ID = id;
	}

	public void Init(HEnemyBase enemyBase, int breakPointIdx)
	{
		GameObject gameObject = base.transform.FindChild("Coli").gameObject;
		HEnemyColi hEnemyColi = gameObject.AddComponent<HEnemyColi>();
		hEnemyColi.Init(enemyBase, true, breakPointIdx);
		this.m_Collider = gameObject.GetComponent<Collider>();
		this.m_MeshRenderer = base.GetComponentsInChildren<MeshRenderer>();
		this.m_Anim = base.GetComponentInChildren<Animation>();
		this.Valid(false);
	}

	public void Valid(bool valid)
	{
		this.m_Collider.enabled = valid;
		this.Disp(valid);
	}

	public bool IsValid()
	{
		return this.m_Collider.enabled;
	}

	public void Disp(bool disp)
	{
		// Showing is refused while the collider is off, so Disp(true) only takes effect after
		// Valid(true); hiding always applies and also stops the animation.
		if (!this.m_Collider.enabled && disp)
		{
			return;
		}
		for (int i = 0; i < this.m_MeshRenderer.Length; i++)
		{
			this.m_MeshRenderer[i].enabled = disp;
		}
		if (!disp)
		{
			this.m_Anim.Stop();
		}
	}

	public bool IsID(int id)
	{
		return this.m_ID == id;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (this.m_Camera)
		{
			base.transform.LookAt(this.m_Camera.transform.position);
		}
	}
}
