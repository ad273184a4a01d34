/*
 * Drives one step of the corridor walk: after an optional wait it runs a timer, places the blocks
 * along z from the timer's progress, fires footstep callbacks and moves the camera.
 * IMissionFieldCtrl calls Init once, Start before each step and Update every frame until isWalk
 * turns false.
 */
using UnityEngine;
using System;

public class MFAnimCtrl
{
    /// <summary>
    /// Frames to wait when Start is called with isWait; also the divisor that turns m_AnimFrameMax
    /// into the timer length.
    /// </summary>
    const int MOVE_START_COUNT = 30;

    int m_AnimFrameMax=20;

    MFCameraCtrl m_CameraCtrl = new MFCameraCtrl();

    public Action<bool> DidPlayWalkSe;

    Timer m_Timer = new Timer(false);
    bool m_bWalk = false;
    bool m_bWalkInit =false;

    bool m_isLeftSE=false;
    float m_MoveRange;

    IWalkRatio m_Ratio;

    int m_MoveCount = 0;

    bool m_isCancel=false;

    public MFAnimCtrl()
    {
    }
    /// <summary>
    /// True from Start until the step's timer ends, the wait included.
    /// </summary>
    public bool isWalk
    {
        get
        {
            return m_bWalk | m_bWalkInit;
        }
        set
        {
        }
    }

    public bool isInit
    {
        get
        {
            return m_bWalkInit;
        }
        set
        {
        }
    }
    public int AnimTime {
        get
        {
            return m_AnimFrameMax;
        }
        set
        {
            m_AnimFrameMax = Mathf.Max(1, value);
        }
    }
    public MFCameraCtrl CameraCtrl
    {
        get
        {
            return m_CameraCtrl;
        }
        private set
        {
        }
    }
    public bool isCancel {
        get
        {
            return m_isCancel;
        }
        private set
        {
        }
    }
    public void Init(float moveRange,IWalkRatio walk)
    {
        m_MoveRange = moveRange;
        m_CameraCtrl.Init();

        m_Ratio = walk;
        m_Ratio.Init(m_MoveRange);
    }

    /// <summary>
    /// Arms a step; the movement itself begins in the first Update after any wait.
    /// </summary>
    public void Start(bool isWait=false)
    {
        m_bWalk = false;
        m_bWalkInit = true;
        m_isCancel = false;

        if (isWait)
        {
            m_MoveCount = MOVE_START_COUNT;
        }
    }

    /// <summary>
    /// Clears a pending start. A step already moving runs to its end; isCancel is set only when the
    /// step was still waiting, which tells the field controller nothing moved.
    /// </summary>
    public void Cancel()
    {
        m_bWalkInit = false;

        if (m_MoveCount > 0)
        {
            m_isCancel = true;
        }
        m_MoveCount = 0;
    }

    public bool Update(IMissionFieldCtrl.FieldObject[] objField)
    {
        // The wait count is decremented once per frame; the step begins after it reaches zero.
        if( m_MoveCount>0 )
        {
            m_MoveCount--;
            return isWalk;
        }
        if (m_bWalkInit==true)
        {
            m_Ratio.ResetPlaySeCounter();
            m_bWalk = true;
            m_bWalkInit = false;
            // Timer length is m_AnimFrameMax / 30, so the default 20 gives about 0.667.
            m_Timer.Set(m_AnimFrameMax/((float)MOVE_START_COUNT));
        }

        if (isWalk==false)
        {
            return false;
        }
        bool bEnd=m_Timer.Update();
        float ratePast = m_Timer.PastRate;
        UpdateField(objField, ratePast);

        //歩く音
        if (m_Ratio.IsPlayWalkSe(ratePast))
        {
            if (DidPlayWalkSe != null)
            {
                DidPlayWalkSe(m_isLeftSE);
                m_isLeftSE = !m_isLeftSE;
            }
        }

        // Footsteps use the raw timer rate; the camera uses the rate reshaped by the walk ratio.
        ratePast = m_Ratio.GetMoveRatio(ratePast);

        m_CameraCtrl.UpdateWalk(ratePast);
        if (bEnd == true)
        {
            m_CameraCtrl.SetDefaultPos();
            m_bWalk = false;
        }
        return isWalk;
    }

    private float GetMoveRatio(float ratio, float baseRatio, float progress)
    {
        return (float)(Mathf.Sin(90.0f * ((ratio - progress) / baseRatio) / 180.0f * Mathf.PI));
    }
    private float GetSubRange(float ratio, float baseRatio, float progress)
    {
        return m_MoveRange * progress + m_MoveRange * baseRatio * GetMoveRatio(ratio,baseRatio,progress);
    }

    /// <summary>
    /// Places slot i at range × i minus the distance travelled, skipping empty slots. With range 10
    /// and sub-range 4, the three blocks sit at -4, 6 and 16.
    /// </summary>
    void UpdateField(IMissionFieldCtrl.FieldObject[] obj, float ratio)
    {
        float subRange = m_Ratio.GetSubRange(ratio);

        for (int i = 0; i < obj.Length; i++)
        {
            if (obj[i] == null)
            {
                continue;
            }
            obj[i].Obj.transform.localPosition = new Vector3(0, 0, (m_MoveRange * i) - subRange);
        }
    }
}
