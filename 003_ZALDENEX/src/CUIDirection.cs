/*
 * Open ignores the type and parent and just invokes the callback immediately when it is non-null.
 */
using UnityEngine;
using System;

public class CUIDirection : MonoBehaviour
{
    public enum EType
    {
		eOrder,	// 受注
		eSuspend,	// 中断
		eReward,	// 報酬受け取り
    }
	
	/// <summary>
	/// 演出開始
	/// </summary>
    public static void Open(EType type, GameObject parent, Action didEnd)
    {
		if(didEnd != null)
            didEnd();
	}
}
