/*
 * Scrolls a corridor of three prefab blocks toward the viewer one block per step, so a walk
 * through a mission floor needs only three live objects. The blocks sit in m_Field slots indexed
 * by ECreatePos, resting at z = 0, one block range and two ranges. MFAnimCtrl slides them during a
 * step. When a step ends, UpdateWalk shifts every block down a slot and refills the emptied slots
 * through the subclass's CreateField. SetNextBlock lets one more step bring the chosen block to
 * the player before the move ends, while CancelAnim ends it at once. Init must run before
 * UpdateWalk or CancelAnim, since it finds the door button manager they move.
 */
using UnityEngine;
using System;

public abstract class IMissionFieldCtrl: ParentChild
{
    /// <summary>
    /// Pairs an instantiated block with the field type it was built as; the type is fixed at
    /// creation, and the object reference is dropped once destroyed.
    /// </summary>
    public class FieldObject
    {
        MissionFieldDefine.EFieldType m_type;
        GameObject m_Obj;
        public FieldObject(GameObject obj,MissionFieldDefine.EFieldType type)
        {
            m_Obj =obj;   
            m_type=type;
        }
        public MissionFieldDefine.EFieldType Type {
            get{
                return m_type;
            }
        }
        public GameObject Obj{
            get{
                return m_Obj;
            }
        }
        /// <summary>
        /// Destroys the block's GameObject and clears the reference, so a second call does nothing.
        /// </summary>
        public void DestroyObject()
        {
            if(m_Obj==null)
            {
                return;
            }
            UnityEngine.Object.Destroy(m_Obj.gameObject);
            m_Obj = null;
        }
    }

    /// <summary>
    /// One slot per ECreatePos value, used as near, far and back; null marks an empty slot, and
    /// PlayerPosType reads the near slot without a null check.
    /// </summary>
    protected FieldObject[] m_Field = new FieldObject[3];

    GameObject m_MngObj;
    GameObject m_Prefab;

    /// <summary>
    /// Set by SetNextBlock or CancelAnim; once true, the next finished step builds m_NextType
    /// instead of more passages.
    /// </summary>
    bool m_bWalkEnd;
    /// <summary>
    /// Together with m_iEndCount this counts down the final step after the target block has been
    /// placed; when the count reaches zero the move finishes.
    /// </summary>
    bool m_bLastAnim;
    int m_iEndCount;
    /// <summary>
    /// Passage variation passed to every CreateField call after Init; SetNextBlock replaces it.
    /// </summary>
    int m_NextPassage;

    /// <summary>
    /// Suffix for instantiated block names, cycling 0, 1, 2.
    /// </summary>
    int m_CreateNo;

    /// <summary>
    /// True while no walk is running; UpdateWalk then returns false immediately.
    /// </summary>
    bool m_bMoveEnd = true;

    /// <summary>
    /// eMax means no back block is requested.
    /// </summary>
    MissionFieldDefine.EFieldType m_BackType=MissionFieldDefine.EFieldType.eMax;
    /// <summary>
    /// Block type built at the far slot when the walk ends; SetNextBlock overrides it.
    /// </summary>
    MissionFieldDefine.EFieldType m_NextType = MissionFieldDefine.EFieldType.eGoal;
    MFAnimCtrl m_AnimCtrl=new MFAnimCtrl();

    /// <summary>
    /// Distance between slots along z; the protected constructor always replaces this default.
    /// </summary>
    float m_fBlockRange = 7.5f;

    IWalkRatio m_WalkRatio;

    /// <summary>
    /// True when slot 1 holds a door, so the door button follows that block during the next step.
    /// </summary>
    bool m_isBtnMove;
    MUI3DBtnMng m_BtnMng;

    /// <summary>
    /// Clears the three slots and stores the prefab, the parent that receives new blocks and the
    /// walk curve.
    /// </summary>
    private IMissionFieldCtrl(GameObject fieldPrefab,GameObject mngObj,IWalkRatio walk)
    {
        m_Prefab = fieldPrefab;
        for(int i=0;i<m_Field.Length;i++)
        {
            m_Field[i]=null;
        }
        m_MngObj = mngObj;

        m_WalkRatio = walk;
    }

    /// <summary>
    /// Subclasses supply the block spacing, which sets the step length, the fog range and every
    /// slot position.
    /// </summary>
    protected IMissionFieldCtrl(GameObject fieldPrefab, GameObject mngObj,IWalkRatio walk,float blockRange)
        :this(fieldPrefab,mngObj,walk)
    {
        m_fBlockRange = blockRange;
    }
    public bool isWalk
    {
        get
        {
            return m_AnimCtrl.isWalk;
        }
    }
    bool isWalkEnd
    {
        get
        {
            return m_bWalkEnd;
        }
        set
        {
            m_bWalkEnd = value;
        }
    }
    private bool isMoveEnd
    {
        get
        {
            return m_bMoveEnd;
        }
    }
    /// <summary>
    /// Fog ends half a block past the far slot: with a range of 10 this returns 15.
    /// </summary>
    public float FogEndRange
    {
        get {
            return m_fBlockRange * 1.5f;
        }
    }
    public float MoveRange
    {
        get
        {
            return m_fBlockRange;
        }
    }
    public MissionFieldDefine.EFieldType PlayerPosType
    {
        get
        {
            return m_Field[0].Type;
        }
    }
    public MFCameraCtrl CameraCtrl
    {
        get
        {
            return m_AnimCtrl.CameraCtrl;
        }
    }

    /// <summary>
    /// Passed through to MFAnimCtrl, whose setter raises values below 1 to 1.
    /// </summary>
    public int AnimMaxFrame{
        get
        {
            return m_AnimCtrl.AnimTime;
        }
        set
        {
            m_AnimCtrl.AnimTime = value;
        }
    }

    /// <summary>
    /// Builds the start block at the near slot. Unless that block ends the corridor, a passage is
    /// built at the far slot; otherwise the far and back slots are emptied. The step length given
    /// to MFAnimCtrl is far.z minus near.z, which equals m_fBlockRange because the near position is
    /// zero.
    /// </summary>
    public void Init(MissionFieldDefine.EFieldType startBlockType, MissionFloorArea area)
    {
        CreateField(startBlockType ,MissionFieldDefine.ECreatePos.eNear, area.PassageVariation);

        m_NextPassage = area.PassageVariation;

        if (IsDeleteBackPassege(startBlockType) == false)
        {
            CreateField(MissionFieldDefine.EFieldType.ePassage, MissionFieldDefine.ECreatePos.eFar, m_NextPassage);
        }
        else
        {
            DeleteObject(MissionFieldDefine.ECreatePos.eFar);
            DeleteObject(MissionFieldDefine.ECreatePos.eBack);
        }

        m_AnimCtrl.Init(GetCreatePos(MissionFieldDefine.ECreatePos.eFar).z - GetCreatePos(MissionFieldDefine.ECreatePos.eNear).z,m_WalkRatio);

            // MUI3DBtnMngを探す
        m_BtnMng = m_MngObj.transform.GetComponentInChildren<MUI3DBtnMng>();
    }

    /// <summary>
    /// The callback gets a flag that flips on each footstep, starting with false.
    /// </summary>
    public void SetPlaySe(Action<bool> DidPlaySe)
    { 
        m_AnimCtrl.DidPlayWalkSe = DidPlaySe;
    }

    /// <summary>
    /// Stores the back type and, unless it is eMax, builds it at once in the far slot. A terminal
    /// far block then removes the back slot, and a terminal near block removes both far and back.
    /// </summary>
    public void ReplaceBackBlock(MissionFieldDefine.EFieldType type)
    {
        m_BackType = type;
        if (m_BackType != MissionFieldDefine.EFieldType.eMax)
        {
            CreateField(m_BackType, MissionFieldDefine.ECreatePos.eFar, m_NextPassage);
            CheckDeletePassage(true);
            CheckDeleteForNear();
        }
    }

    public void Init(MissionFloorArea area)
    {
        Init(MissionFieldDefine.EFieldType.ePassage, area);
    }

    /// <summary>
    /// Maps a slot to its resting local position: back at z = 2 × range, far at range, near and any
    /// other value at the origin. With range 10 that gives 0, 10 and 20.
    /// </summary>
    Vector3 GetCreatePos(MissionFieldDefine.ECreatePos pos)
    {
        switch (pos)
        {
            case MissionFieldDefine.ECreatePos.eBack:
                return new Vector3(0, 0, m_fBlockRange * 2);
            case MissionFieldDefine.ECreatePos.eFar:
                return new Vector3(0, 0, m_fBlockRange);
            default:
                return Vector3.zero;
        }
    }

    /// <summary>
    /// Starts the first step with MFAnimCtrl's start wait and clears end flags left by a previous
    /// walk.
    /// </summary>
    public void StartWalk()
    {
        m_AnimCtrl.Start(true);

        m_bWalkEnd = false;
        m_bLastAnim = false;

        m_bMoveEnd = false;
    }

    /// <summary>
    /// Call once per frame; returns true while the walk is in progress and false once it has
    /// finished or been cancelled.
    /// </summary>
    public bool UpdateWalk()
    {
        if (isMoveEnd == true)
        {
            return false;
        }

        // While a step animates, the blocks slide. If slot 1 is empty before the step begins, far
        // and back are first filled with passages.
        if (m_AnimCtrl.isWalk == true)
        {
            if(m_AnimCtrl.isInit==true && m_Field[1]==null)
            {
                CreateField(MissionFieldDefine.EFieldType.ePassage, MissionFieldDefine.ECreatePos.eFar, m_NextPassage);
                CreateField(MissionFieldDefine.EFieldType.ePassage, MissionFieldDefine.ECreatePos.eBack, m_NextPassage);
            }

            m_AnimCtrl.Update(m_Field);
            SetDoorBtnPos( m_isBtnMove);
            return true;
        }

        // A step has just ended. If it was cancelled during its start wait nothing moved, so the
        // blocks are not shifted.
        if (m_AnimCtrl.isCancel == false)
        {
            RepositionObject();
        }

        // After the final step, once m_iEndCount runs out, CreateNextPassage tidies the blocks
        // ahead, the move is marked done and the door button returns to the origin.
        if (m_bLastAnim)
        {
            if (--m_iEndCount <= 0)
            {
                CreateNextPassage();
                m_bMoveEnd = true;

                                // ドアのボタン位置
                m_BtnMng.transform.localPosition = Vector3.zero;

                return true;
            }
        }
        // Normal case: the back slot emptied by the shift and the far slot both get fresh
        // passages.
        if (isWalkEnd==false || m_iEndCount>0)
        {
            CreateField(MissionFieldDefine.EFieldType.ePassage, MissionFieldDefine.ECreatePos.eBack, m_NextPassage);
            CreateField(MissionFieldDefine.EFieldType.ePassage, MissionFieldDefine.ECreatePos.eFar, m_NextPassage);
            CheckDeletePassage();
        }
        else
        {
            // Walk end requested: the target type goes to the far slot so the next step brings it
            // to the player, and an optional back block goes behind it. An end count of 1 allows
            // exactly one more step.
            CreateField(m_NextType , MissionFieldDefine.ECreatePos.eFar, m_NextPassage);
            if (m_BackType != MissionFieldDefine.EFieldType.eMax)
            {
                CreateField(m_BackType, MissionFieldDefine.ECreatePos.eBack, m_NextPassage);
                CheckDeletePassage(true);
            }

            m_bLastAnim = true;

            m_iEndCount = 1;
        }
        // A door in slot 1 gets the button placed on it now, and SetDoorBtnPos keeps it there
        // while the block slides.
        m_isBtnMove = SetDoorBtn();
        if( m_isBtnMove==true )
        {
            // ドアのボタン位置
            m_BtnMng.transform.localPosition = m_Field[1].Obj.transform.localPosition;
        }
        // Later steps start without the start wait.
        m_AnimCtrl.Start(false);

        return true;
    }
    /// <summary>
    /// Keeps the door button at slot 1's current position while the blocks slide; it leaves the
    /// button where it is when slot 1 is empty.
    /// </summary>
    void SetDoorBtnPos( bool isMove )
    {
        if( m_Field[1] == null )
        {
            return;
        }

        // ドアのボタン移動中
        m_BtnMng.transform.localPosition = m_Field[1].Obj.transform.localPosition;
    }
    /// <summary>
    /// Shows the door effect only when the floor manager returns an area whose room is not done.
    /// Returns true only for left or right door types in slot 1, telling UpdateWalk the button must
    /// track that block.
    /// </summary>
    bool SetDoorBtn()
    {
            if (m_Field[1] == null)
            {
                return false;
            }

            // 現在のエリアの各階層の情報を取得
            MissionFloorArea a = null;
            GameMng.Inst.MissionInfo.FloorMng.AfterRequestMissionStep( ref a );

            // クリアしていない扉なら演出表示
            bool bDoor = ( a != null && a.IsRoomDone == false );

            switch( m_Field[1].Type )
            {
                case MissionFieldDefine.EFieldType.eDoorL:
                case MissionFieldDefine.EFieldType.eDoorL_Mk1:
                case MissionFieldDefine.EFieldType.eDoorL_Mk2:
                    m_BtnMng.DisplayDoor( bDoor, MUI3DBtnMng.EBtnType.eDoorL ); // ドアの位置の演出

                    return true;	// 移動する

                case MissionFieldDefine.EFieldType.eDoorR:
                case MissionFieldDefine.EFieldType.eDoorR_Mk1:
                case MissionFieldDefine.EFieldType.eDoorR_Mk2:
                    m_BtnMng.DisplayDoor( bDoor, MUI3DBtnMng.EBtnType.eDoorR ); // ドアの位置の演出

                    return true;	// 移動する
                case MissionFieldDefine.EFieldType.eJunction:
                    break;
                default:
                    break;
            }
        return false;	// 移動しない
    }

    /// <summary>
    /// Asks the walk to stop on a given block. A step already moving still completes; then
    /// UpdateWalk builds this type and variation at the far slot and walks one last step onto it. A
    /// step still in its start wait is cancelled.
    /// </summary>
    public void SetNextBlock(MissionFieldDefine.EFieldType type,int variation)
    {
        isWalkEnd = true;
        m_NextType = type;
        m_NextPassage = variation;
        m_AnimCtrl.Cancel();
    }

    /// <summary>
    /// Stops at once: UpdateWalk returns false from now until StartWalk is called again.
    /// </summary>
    public void CancelAnim()
    {
        m_AnimCtrl.Cancel();

        m_bMoveEnd = true;
        isWalkEnd = true;

        // ドアのボタン位置
        m_BtnMng.transform.localPosition = Vector3.zero;

    }

    /// <summary>
    /// Only records the type; CreateNextPassage builds it at the end of a walk, unlike
    /// ReplaceBackBlock, which builds it at once.
    /// </summary>
    public void SetBackBlock(MissionFieldDefine.EFieldType type)
    {
        m_BackType = type;
    }

    /// <summary>
    /// Any block already in the slot is destroyed first, so each slot holds at most one instance.
    /// MFBill calls this at the start of CreateField and then configures the new object.
    /// </summary>
    protected void AddChildObject(MissionFieldDefine.ECreatePos pos, MissionFieldDefine.EFieldType type)
    {
        if(m_Field[(int)pos]!=null)
        {
            DeleteObject(pos);
        }

        GameObject obj = UnityEngine.Object.Instantiate(m_Prefab) as GameObject;
        obj.transform.localPosition = GetCreatePos(pos);
        obj.name = m_Prefab.name + m_CreateNo;
        
        HuntMapMng.SetShaderForUnity5( obj );

        // Names cycle through three suffixes, one per slot.
        m_CreateNo = (m_CreateNo + 1) % 3;

        ParentChild.MakeParentChild(m_MngObj, obj);

        m_Field[(int)pos] = new FieldObject(obj,type);
    }

    protected void SetActiveObject(bool bActive,GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.SetActive(bActive);
    }

    /// <summary>
    /// Builds a block of a given type in a slot; it must fill m_Field[(int)pos], since UpdateWalk
    /// and the delete checks read that slot's type afterwards.
    /// </summary>
    abstract protected void CreateField(MissionFieldDefine.EFieldType type, MissionFieldDefine.ECreatePos pos, int passageVar);

    /// <summary>
    /// Destroys the near block and moves each remaining block down one slot, snapping it to that
    /// slot's resting position. This leaves the back slot empty for refilling; for example [A, B,
    /// C] becomes [B, C, null].
    /// </summary>
    void RepositionObject()
    {
        DeleteObject(MissionFieldDefine.ECreatePos.eNear);
        for (MissionFieldDefine.ECreatePos i = MissionFieldDefine.ECreatePos.eNear; i < MissionFieldDefine.ECreatePos.eMax - 1; i++)
        {
            MissionFieldDefine.ECreatePos posNext = i + 1;
            m_Field[(int)i] = m_Field[(int)posNext];
            if (m_Field[(int)i]!=null)
            {
                m_Field[(int)i].Obj.transform.localPosition = GetCreatePos(i);
            }
            m_Field[(int)posNext] = null;
        }
    }

    /// <summary>
    /// Does nothing for an empty slot; otherwise destroys the object and empties the slot.
    /// </summary>
    void DeleteObject(MissionFieldDefine.ECreatePos pos)
    {
        if (m_Field[(int)pos] == null)
        {
            return;
        }
        m_Field[(int)pos].DestroyObject();
        m_Field[(int)pos] = null;
    }

    /// <summary>
    /// Runs after the final step. A terminal block at the player's position clears everything ahead
    /// of it; otherwise a requested back type is built in the back slot.
    /// </summary>
    void CreateNextPassage()
    {
        if (IsDeleteBackPassege(m_Field[(int)MissionFieldDefine.ECreatePos.eNear].Type))
        {
            DeleteObject(MissionFieldDefine.ECreatePos.eFar);
            DeleteObject(MissionFieldDefine.ECreatePos.eBack);
            return;
        }

        if (m_BackType == MissionFieldDefine.EFieldType.eMax)
        {
            return;
        }
        CreateField(m_BackType, MissionFieldDefine.ECreatePos.eBack, m_NextPassage);
    }

    // 背後のパッセージの削除
    void CheckDeletePassage(bool isBackOnly = false)
    {
            // Reads the far slot's type, so that slot must be filled; with isBackOnly only the
            // back slot is removed.
            if ( !IsDeleteBackPassege(m_Field[(int)MissionFieldDefine.ECreatePos.eFar].Type) )
        {
            return;
        }
        DeleteObject( MissionFieldDefine.ECreatePos.eBack );
        if (isBackOnly == false)
        {
            DeleteObject( MissionFieldDefine.ECreatePos.eFar );		// 通常前方にあるブロック
        }
    }

    //近くの物も削除チェック
    void CheckDeleteForNear()
    {
        // Clears far and back when the near block ends the corridor; the near slot must be filled.
        if (IsDeleteBackPassege(m_Field[(int)MissionFieldDefine.ECreatePos.eNear].Type) == false)
        {
            return;
        }
        DeleteObject( MissionFieldDefine.ECreatePos.eFar );
        DeleteObject( MissionFieldDefine.ECreatePos.eBack );
    }

    /// <summary>
    /// Junctions, dead ends, goals and both stairs end the corridor, so no blocks are kept beyond
    /// them; every other type, doors included, counts as a passage.
    /// </summary>
    bool IsDeleteBackPassege(MissionFieldDefine.EFieldType startBlockType)
    {
        switch (startBlockType )
        {
            case MissionFieldDefine.EFieldType.eJunction:
            case MissionFieldDefine.EFieldType.eDeadEnd:
            case MissionFieldDefine.EFieldType.eGoal:
            case MissionFieldDefine.EFieldType.eStairDown:
            case MissionFieldDefine.EFieldType.eStairUp:
                return true;
            default:
                return false;
        }
    }
}
