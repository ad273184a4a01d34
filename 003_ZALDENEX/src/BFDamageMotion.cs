/*
 * Reads animation flags that an animated effect object encodes in its local transform, comparing
 * one position axis or rotation angle against a 0.1 threshold per query. Init must get a non-null
 * object first; until then every query returns false.
 */
using UnityEngine;


/// <summary>
/// エフェクト制御用クラス
///  エフェクトの座標に数値を埋め込んで演出に利用する
/// </summary>
public class BFDamageMotion
{
    const float ReactionHeight = 0.1f;

    Transform m_damage = null;


    bool isValid
    {
        get {
            return m_damage != null;
        }
    }

    public void Init(GameObject obj)
    {
        if (obj == null)
        {
            return  ;
        }
        this.m_damage = obj.transform;
    }

    // ダメージ制御用
    public bool IsDamageAnim()
    {
        if (!isValid)
        {
            return false;
        }

        // Z at or above the threshold marks the damage animation, so exactly 0.1 already counts as
        // on.
        return m_damage.localPosition.z >= ReactionHeight;
    }

    public bool IsMaskAnim()
    {
        if (!isValid)
        {
            return false;
        }
        if (m_damage.localPosition.y < ReactionHeight)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True only when the Z damage flag is also set, so X alone never triggers a flush.
    /// </summary>
    public bool IsDamageFlush()
    {
        if ( IsDamageAnim() == false )
            return false;

        return m_damage.localPosition.x >= ReactionHeight;
    }

    public bool IsStealth()
    {
        if (!isValid)
        {
            return false;
        }
        return m_damage.localRotation.eulerAngles.x >= ReactionHeight;
    }

}
