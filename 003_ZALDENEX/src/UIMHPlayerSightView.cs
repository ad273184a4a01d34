/*
 * Animates the two-state sight cursor. Init freezes every lock animation on its final frame, shows
 * the free sprites and hides the lock sprites. LockOn then runs one coroutine at a time: it plays
 * the out animations forward or backward at double speed, waits roughly until they finish and then
 * swaps which sprite set is visible. The coroutine handle is the shared state; cancelling it
 * freezes the out animations where they are, so a reversed run continues from the current frame.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIMHPlayerSightView : MonoBehaviour
{
    [SerializeField] private Animation[] _lockAnims = new Animation[] {};
    [SerializeField] private Animation[] _outAnims = new Animation[] {};
    [SerializeField] private UILabel _LabelName;

    private UISprite[]   _sprLocks = new UISprite[] {};
    private UISprite[]   _sprFrees = new UISprite[] {};
    private Camera      _Camera3D;
    private Coroutine   _animCoroutine;

    /// <summary>
    /// Clip names follow 1-based array position: element 0 must own a clip called Target_roc_1,
    /// element 1 Target_roc_2, and so on.
    /// </summary>
    private static string GetAnimName( int aryIndex )
    {
        aryIndex++;
        return "Target_roc_" + aryIndex;
    }

    public void Init( Camera Camera3D )
    {
        _Camera3D = Camera3D;
        
        _sprLocks = InitAnimations( _lockAnims, false );
        _sprFrees = InitAnimations( _outAnims, true );
        _LabelName.enabled = false;

        for( int i = 0; i < _lockAnims.Length; ++i )
        {
            Animation lockAnim = _lockAnims[ i ];
            lockAnim.Play();
            string animName = GetAnimName( i );
            // Speed 0 with time set to the clip length pins the animation on its last frame.
            lockAnim[ animName ].speed = 0.0f;
            lockAnim[ animName ].time = lockAnim[ animName ].length;
        }
    }

    private UISprite[] InitAnimations( Animation[] anims, bool spriteDisplay )
    {
        UISprite[] sprites = new UISprite[ anims.Length ];

        for( int i = 0; i < anims.Length; ++i )
        {
            anims[ i ].Stop();
            sprites[ i ] = anims[ i ].GetComponent<UISprite>();
            sprites[ i ].enabled = spriteDisplay;
        }
        return sprites;
    }

    public void LockOn( bool enable )
    {
        // Cancelling first keeps a single coroutine alive, so quick toggles never leave an older
        // wait that could overwrite the newer cursor state.
        CancelSightAnimation();
        _animCoroutine = StartCoroutine( ProcSightAnimation( enable ) );
    }

    private void CancelSightAnimation()
    {
        if( _animCoroutine == null ) return;

        int animIndex = 0;
        string animName = string.Empty;
        foreach( Animation anim in _outAnims )
        {
            animName = GetAnimName( animIndex++ );
            anim[ animName ].speed = 0.0f;
        }

        StopCoroutine( _animCoroutine );
        _animCoroutine = null;
    }

    private IEnumerator ProcSightAnimation( bool lockOn )
    {
        float duration = 0.0f;

        if( lockOn )
        {
            int animIndex = 0;
            string animName = string.Empty;
            foreach( Animation anim in _outAnims )
            {
                animName = GetAnimName( animIndex++ );
                // At double speed the forward run takes about half the clip length, and the wait
                // below is based on that.
                anim[ animName ].speed = 2.0f;
                anim.Play( animName );
                if( duration < anim[ animName ].clip.length ) duration = anim[ animName ].clip.length / 2.0f;
            }
        }
        else
        {
            int animIndex = 0;
            float playTime = 0.0f;
            string animName = string.Empty;
            foreach( Animation anim in _outAnims )
            {
                animName = GetAnimName( animIndex++ );
                playTime = anim[ animName ].time;
                // If the forward run has already finished, the reverse starts from the end of the
                // clip; otherwise it starts from the frozen or current frame. For example, a 1 s
                // clip that is not playing starts at 1.0 with speed -2, and the wait is 0.5 s.
                if( anim.IsPlaying( animName ) == false ) playTime = anim[ animName ].clip.length;
                anim[ animName ].time = playTime;
                anim[ animName ].speed = - 2.0f;
                anim.Play();
                if( duration < playTime ) duration = playTime / 2.0f;
            }
            SwitchCursorDisplay( false );
        }
        yield return new WaitForSeconds( duration );

        SwitchCursorDisplay( lockOn );

        _animCoroutine = null;
    }

    private void SwitchCursorDisplay( bool lockOn )
    {
        foreach( UISprite sprite in _sprFrees ) sprite.enabled = ! lockOn;
        foreach( UISprite sprite in _sprLocks ) sprite.enabled = lockOn;
    }

    public void GetTresure( Transform viewTransForm, UIMHRewardModel.boxGrade grade, Action<UIMHRewardModel.boxGrade> DoneJingle )
    {
        UIMHTresure.Open( _Camera3D, this.transform, viewTransForm, grade, DoneJingle );
    }
}
