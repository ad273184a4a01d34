/*
 * Clones a prefab and parents it under a named part of an enemy model, or under the model itself,
 * optionally hiding it after a set time. Create instantiates the clone, adds this component and
 * calls Init, which looks the part up by name. Update counts time only after Init succeeds.
 */
using System;
using UnityEngine;

public class HEnemyAttach : MonoBehaviour
{
	public enum EParts
	{
		eHPGauge,
		eHead,
		eArmL,
		eArmR,
		eLegL,
		eLegR,
		eBody,
		eModel,
		eMax
	}

	private const float INVALID_TIME = 0f;

	private bool m_Init;

	private float m_Time;

	private float m_DispTime;

	private Animation[] m_Anim;

	/// <summary>
	/// Indexed by EParts, so the entries must stay in enum order; the eModel entry is never looked
	/// up, because Init uses the model object directly.
	/// </summary>
	private string[] s_partsName = new string[]
	{
		"HP_Gauge",
		"head",
		"Lshoulder",
		"Rshoulder",
		"Lleg",
		"Rleg",
		"body",
		"gameobject"
	};

	public static HEnemyAttach Create(GameObject modelObj, GameObject attachObj, HEnemyAttach.EParts parts, float dispTime = 0f)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(attachObj);
		HEnemyAttach hEnemyAttach = gameObject.AddComponent<HEnemyAttach>();
		hEnemyAttach.Init(modelObj, parts, dispTime);
		return hEnemyAttach;
	}

	public void PlayAnim(string animName)
	{
		if (this.m_Anim.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < this.m_Anim.Length; i++)
		{
			Animation animation = this.m_Anim[i];
			foreach (AnimationState animationState in animation)
			{
				if (animationState.name.Equals(animName))
				{
					animation.Play(animationState.name);
				}
			}
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (!this.m_Init)
		{
			return;
		}
		// A display time of 0 or less, as with the default INVALID_TIME, keeps the object shown.
		// With dispTime 2 it is deactivated once the summed deltaTime reaches 2 s, and zeroing
		// m_DispTime stops the count.
		if (this.m_DispTime <= 0f)
		{
			return;
		}
		this.m_Time += Time.deltaTime;
		if (this.m_Time >= this.m_DispTime)
		{
			this.m_DispTime = 0f;
			base.gameObject.SetActive(false);
		}
	}

	private void Init(GameObject modelObj, HEnemyAttach.EParts parts, float dispTime)
	{
		if (this.m_Init)
		{
			return;
		}
		GameObject gameObject = null;
		Transform[] componentsInChildren = modelObj.GetComponentsInChildren<Transform>();
		if (parts != HEnemyAttach.EParts.eModel)
		{
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				Transform transform = componentsInChildren[i];
				if (transform.gameObject.name.Equals(this.s_partsName[(int)parts]))
				{
					gameObject = transform.gameObject;
					break;
				}
			}
		}
		else
		{
			gameObject = modelObj;
		}
		if (gameObject == null)
		{
			// If no child has the part's name, the clone is destroyed.
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			ParentChild.MakeParentChild(gameObject, base.gameObject);
			this.m_Anim = base.gameObject.GetComponentsInChildren<Animation>();
			this.m_DispTime = dispTime;
			this.m_Init = true;
		}
	}
}
