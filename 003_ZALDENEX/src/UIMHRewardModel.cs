/*
 * Holds per-grade counts of collected treasure boxes. Init clears the counts, and addBox raises
 * one of them by one for each of the three box grades.
 */
using UnityEngine;
using System;

[Serializable]
public class UIMHRewardModel
{
    #region Define
    /// <summary>
    /// Values start at 1. eMax is not a box grade, and addBox ignores it, as it does any other
    /// value outside the three cases.
    /// </summary>
    public enum boxGrade
    {
        eBoxLow     = 1,
        eBoxMiddle  = 2,
        eBoxHigh    = 3,
        eMax        = 4,
    };
    #endregion Define

    #region Member Variable

    int _BoxNumHigh;
    int _BoxNumMiddle;
    int _BoxNumLow;
    #endregion Member Variable
	
    #region Property 

    public int _boxNumHigh
    {
        get
        { 
            return _BoxNumHigh;
        }
        set
        {
            _BoxNumHigh = value;
        }
    }
    public int _boxNumMiddle
    {
        get
        {
            return _BoxNumMiddle;
        }
        set
        {
            _BoxNumMiddle = value;
        }
    }
    public int _boxNumLow
    {
        get
        {
            return _BoxNumLow;
        }
        set
        {
            _BoxNumLow = value;
        }
    }

    #endregion Property

    #region Public Function

    public void Init()
    {
        _BoxNumHigh     = 0;
        _BoxNumMiddle   = 0;
        _BoxNumLow      = 0;
    }

    public void addBox( boxGrade boxGrade )
    {
        switch ( boxGrade )
        {
            case boxGrade.eBoxHigh:
                // Goes through the property, so the backing field is incremented; for example, two
                // eBoxHigh calls after Init leave the high count at 2.
                _boxNumHigh++;
                break;
            case boxGrade.eBoxMiddle:
                _boxNumMiddle++;
                break;
            case boxGrade.eBoxLow:
                _boxNumLow++;
                break;
        }
    }
    #endregion Public Function
}
