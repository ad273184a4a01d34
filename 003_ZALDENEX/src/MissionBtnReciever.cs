/*
 * Holds a bit mask of response flags that callers set and clear one flag at a time and read back
 * through isWalk; construction and Reset clear every bit.
 */
using UnityEngine;

public class MissionBtnReciever
{
    public enum EResFlag
    {
        eNone = 0,
        eWalk = 1,
    }
    private int m_Flag;
    
    // Use this for initialization
    public MissionBtnReciever()
    {
        Reset();
    }

    public bool isWalk
    {
        get
        {
            return IsFlag((int)EResFlag.eWalk);
        }
        private set
        {
        }
    }

    public void Reset()
    {
        m_Flag = 0;
    }

    public void SetFlag(EResFlag flag)
    {
        m_Flag |= (int)flag;
    }

    public void SubFlag(EResFlag flag)
    {
        m_Flag &= ~(int)flag;
    }

    private bool IsFlag(int flag)
    {
        // True only when every bit of the given mask is set, so passing eNone (0) always returns
        // true.
        return ((m_Flag & flag) == flag);
    }
}
