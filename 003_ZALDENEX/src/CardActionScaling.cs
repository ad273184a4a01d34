/*
 * Shrinks the target's x scale with iTween and then restores it. UpdateTransform drives a small
 * state machine: Wait until startTime, Start while shrinking, Return while growing back. An
 * optional list can override the timings, and quick mode shortens them. The return value reports
 * when the base timer has ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardActionScaling : ICardAction {
    Transform targetTransform;
    AnimMode mode;
    enum AnimMode
    {
        Wait,
        Start,
        Return,
    }
    //timers
    int timing = 5;
    float animTime = 1.2f;
    readonly float ShrinkTime;
    float waitTime;
    //scaleToValue
    float size = 0.4f;
    float startTime = 0.53f;
    float q_startTime = 0.17f;
    public CardActionScaling(bool Left, Transform target, bool isQuick, List<float> debugList)
        :base(Left,target)
    {
        AnimSetter(debugList);
        // The check uses the values before quick-mode halving. timing 0 would make ShrinkTime
        // zero, and timing 10 would make it span the whole animTime minus waitTime. Both are
        // rejected.
        if (animTime - waitTime <= 0f || timing == 0 || timing == 10)
        {
            Debug.LogError("CardActionScaling TimeOptionError");
            return;
        }

        //値の設定
        startTime = isQuick ? q_startTime : startTime;
        waitTime = isQuick ? waitTime / 2 : waitTime;
        animTime = isQuick ? animTime / 2 : animTime;
        // With the defaults (timing 5, animTime 1.2, waitTime 0), ShrinkTime is 1.2 / 10 * 5 = 0.6
        // s, or 0.3 s in quick mode.
        ShrinkTime = ((animTime - waitTime) / 10) * timing;
        targetTransform = target;

        // A zero startTime starts shrinking right away. Otherwise the timer first runs until
        // startTime.
        if (startTime == 0f)
        {
            iTween.ScaleTo(
                targetTransform.gameObject,
                iTween.Hash(
                    "x", size,
                    "time", ShrinkTime
            ));
            mode = AnimMode.Start;
            TimeLimit = animTime;
        }
        else
        {
            TimeLimit = startTime;
        }
    }

    public override bool UpdateTransform()
    {
        bool endFrag = TimeUpdate();

        // Starts the shrink once TimeCount reaches startTime. The larger TimeLimit means that
        // frame does not report an end.
        if (startTime != 0f && mode == AnimMode.Wait && startTime <= TimeCount)
        {
            iTween.ScaleTo(
                targetTransform.gameObject,
                iTween.Hash(
                    "x", size,
                    "time", ShrinkTime
            ));
            TimeLimit = animTime;
            mode = AnimMode.Start;
            endFrag = false;
        }
        // Once the shrink plus waitTime has passed, x grows back to 1 over the time left in
        // animTime.
        if (mode == AnimMode.Start && ShrinkTime <= TimeCount - waitTime)
        {
            float ShowTime = animTime - TimeCount;
            iTween.ScaleTo(
                targetTransform.gameObject,
                iTween.Hash(
                    "x", 1,
                    "time", ShowTime
            ));
            mode = AnimMode.Return;
        }





        return endFrag;
    }



    /// <summary>
    /// Entries map by position to timing, animTime, waitTime, size, startTime and q_startTime.
    /// timing is truncated to an int. Entries past the sixth are ignored. A null or empty list
    /// keeps the defaults.
    /// </summary>
    public void AnimSetter(List<float> set)
    {
        if (set == null) { return; }
        if (set.Count == 0) { return; }
        //iTweenの値設定
        for (int i = 0; i < set.Count; ++i)
        {
            switch (i)
            {
                case 0:
                    timing = (int)set[i];
                    break;
                case 1:
                    animTime = set[i];
                    break;
                case 2:
                    waitTime = set[i];
                    break;
                case 3:
                    size = set[i];
                    break;
                case 4:
                    startTime = set[i];
                    break;
                case 5:
                    q_startTime = set[i];
                    break;
                default:
                    break;
            }
        }
    }




}
