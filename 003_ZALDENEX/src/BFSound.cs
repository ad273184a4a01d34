/*
 * Exposes four sound trigger flags stored in an effect object's local transform: X, Y and Z
 * position and the X Euler angle each count as on at or above 0.1. With no object set, every flag
 * is false.
 */
using UnityEngine;


/// <summary>
/// エフェクト制御用クラス
///  エフェクトの座標に数値を埋め込んでサウンドに利用する
/// </summary>
public class BFSound
{
    const float ReactionHeight = 0.1f;

    Transform m_sound = null;


    bool isValid
    {
        get {
            return m_sound != null;
        }
    }

    public void Init(GameObject obj)
    {
        if (obj == null)
        {
            return  ;
        }
        this.m_sound = obj.transform;
    }
    // サウンド制御用
    public bool IsSoundSEN1()
    {
        if (!isValid)
        {
            return false;
        }
        return m_sound.localPosition.x >= ReactionHeight;
    }

    public bool IsSoundSEN2()
    {
        if (!isValid)
        {
            return false;
        }
        return m_sound.localPosition.y >= ReactionHeight;
    }
    public bool IsSoundSEQ1()
    {
        if (!isValid)
        {
            return false;
        }
        return m_sound.localPosition.z >= ReactionHeight;
    }

    public bool IsSoundSEQ2()
    {
        if (!isValid)
        {
            return false;
        }
        // Euler angles come back in the 0 to 360 range, so a slight negative tilt such as -1 reads
        // as 359 and counts as on.
        return m_sound.localEulerAngles.x >= ReactionHeight;
    }
}
