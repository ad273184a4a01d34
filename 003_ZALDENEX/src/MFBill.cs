/*
 * Builds corridor blocks for one floor style from a single prefab whose children hold every block
 * variant. Each new block is instantiated through the base class, and then every part not needed
 * for its type is switched off. Blocks are 10 units apart and the walk uses Step3Walker. The
 * passage variation picks one of four variationNN children under d_passage, with 99 meaning a
 * random pick, and door blocks override the variation by side.
 */
using UnityEngine;

public class MFBill : IMissionFieldCtrl {
    /// <summary>
    /// Count of variationNN children under d_passage.
    /// </summary>
    const int PASSAGE_VAR_NUM = 4;
    const float PASSAGE_RANGE = 10;
    /// <summary>
    /// Variation value that asks for a random passage.
    /// </summary>
    const int PASSAGE_VAR_RAND = 99;

    public MFBill(GameObject field, GameObject mngObj)
        : base(field, mngObj, new Step3Walker(),PASSAGE_RANGE)
    {
    }

    /// <summary>
    /// Every child path looked up below must exist in the prefab: FindChild returns null for a
    /// missing one, and reading its gameObject fails before SetActiveObject's null check.
    /// </summary>
    protected override void CreateField(MissionFieldDefine.EFieldType type, MissionFieldDefine.ECreatePos pos, int passageVar)
    {
        AddChildObject(pos,type);

        GameObject obj = m_Field[(int)pos].Obj;

        // Random.Range with ints excludes the upper bound, giving 0 to 3; other values wrap, so 6
        // becomes 2.
        if (passageVar == PASSAGE_VAR_RAND)
        {//ランダムの値の場合は、ランダムを使う
            passageVar = Random.Range(0, PASSAGE_VAR_NUM);
        }
        else
        {
            passageVar = passageVar % PASSAGE_VAR_NUM;
        }
        // All door types share one builder; other unlisted types fall back to a plain passage.
        switch (type)
        {
            case MissionFieldDefine.EFieldType.eJunction:
                CreateJunction(obj);
                break;
            case MissionFieldDefine.EFieldType.eDeadEnd:
                CreateDeadEnd(obj);
                break;
            case MissionFieldDefine.EFieldType.eGoal:
                CreateGoal(obj);
                break;
            case MissionFieldDefine.EFieldType.eStairDown:
                CreateStair(obj, false);
                break;
            case MissionFieldDefine.EFieldType.eStairUp:
                CreateStair(obj, true);
                break;
            case MissionFieldDefine.EFieldType.ePassage:
                CreatePassage(obj, passageVar);
                break;
            case MissionFieldDefine.EFieldType.eDoorR:
            case MissionFieldDefine.EFieldType.eDoorL:
            case MissionFieldDefine.EFieldType.eDoorR_Mk1:
            case MissionFieldDefine.EFieldType.eDoorL_Mk1:
            case MissionFieldDefine.EFieldType.eDoorR_Mk2:
            case MissionFieldDefine.EFieldType.eDoorL_Mk2:
                CreateDoor(obj, passageVar,type);
                break;
            default:
                CreatePassage(obj, passageVar);
                break;
        }
    }

    /// <summary>
    /// The junction keeps d_junction active and hides the other block kinds, the passage geometry
    /// included.
    /// </summary>
    void CreateJunction(GameObject obj)
    {
        Transform tr = obj.transform.FindChild("d_dead_end");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_goal");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_stair_down");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_stair_up");
        SetActiveObject(false, tr.gameObject);

        tr = obj.transform.FindChild("d_passage");
        SetActiveObject(false, tr.gameObject);
    }

    /// <summary>
    /// Same pattern as CreateJunction, leaving d_dead_end visible.
    /// </summary>
    void CreateDeadEnd(GameObject obj)
    {
        Transform tr = obj.transform.FindChild("d_junction");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_goal");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_stair_down");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_stair_up");
        SetActiveObject(false, tr.gameObject);

        tr = obj.transform.FindChild("d_passage");
        SetActiveObject(false, tr.gameObject);
    }

    /// <summary>
    /// Same pattern, leaving d_goal visible.
    /// </summary>
    void CreateGoal(GameObject obj)
    {
        Transform tr = obj.transform.FindChild("d_junction");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_dead_end");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_stair_down");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_stair_up");
        SetActiveObject(false, tr.gameObject);

        tr = obj.transform.FindChild("d_passage");
        SetActiveObject(false, tr.gameObject);
    }

    /// <summary>
    /// Hides the opposite stair, so isUp true leaves d_stair_up visible and false leaves
    /// d_stair_down.
    /// </summary>
    void CreateStair(GameObject obj,bool isUp)
    {
        Transform tr = obj.transform.FindChild("d_junction");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_dead_end");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_goal");
        SetActiveObject(false, tr.gameObject);
        if (isUp == true)
        {
            tr = obj.transform.FindChild("d_stair_down");
        }
        else
        {
            tr = obj.transform.FindChild("d_stair_up");
        }
        
        SetActiveObject(false, tr.gameObject);

        tr = obj.transform.FindChild("d_passage");
        SetActiveObject(false, tr.gameObject);
    }

    /// <summary>
    /// Keeps d_passage, and within it only the door piece for doorType; the plain and marked pieces
    /// of every other door are hidden.
    /// </summary>
    void CreateDoor(GameObject obj, int passageVar,MissionFieldDefine.EFieldType doorType)
    {
        Transform tr = obj.transform.FindChild("d_junction");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_dead_end");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_goal");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_stair_down");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_stair_up");
        SetActiveObject(false, tr.gameObject);

        // Left-side door types set isLeft; right-side ones leave it false.
        bool isLeft=false;
        switch (doorType)
        {
            case MissionFieldDefine.EFieldType.eDoorL:
                isLeft=true;
                tr = obj.transform.FindChild("d_passage/door_R");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_L_mark1");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R_mark1");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_L_mark2");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R_mark2");
                SetActiveObject(false, tr.gameObject);
                break;
            case MissionFieldDefine.EFieldType.eDoorR:
                tr = obj.transform.FindChild("d_passage/door_L");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_L_mark1");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R_mark1");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_L_mark2");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R_mark2");
                SetActiveObject(false, tr.gameObject);
                break;

            case MissionFieldDefine.EFieldType.eDoorL_Mk1:
                isLeft = true;
                tr = obj.transform.FindChild("d_passage/door_L");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R_mark1");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_L_mark2");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R_mark2");
                SetActiveObject(false, tr.gameObject);
                break;
            case MissionFieldDefine.EFieldType.eDoorR_Mk1:
                tr = obj.transform.FindChild("d_passage/door_L");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_L_mark1");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_L_mark2");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R_mark2");
                SetActiveObject(false, tr.gameObject);
                break;

            case MissionFieldDefine.EFieldType.eDoorL_Mk2:
                isLeft = true;
                tr = obj.transform.FindChild("d_passage/door_L");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_L_mark1");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R_mark1");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R_mark2");
                SetActiveObject(false, tr.gameObject);
                break;
            case MissionFieldDefine.EFieldType.eDoorR_Mk2:
                tr = obj.transform.FindChild("d_passage/door_L");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_L_mark1");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_R_mark1");
                SetActiveObject(false, tr.gameObject);
                tr = obj.transform.FindChild("d_passage/door_L_mark2");
                SetActiveObject(false, tr.gameObject);
                break;
            default:
                break;
        }
        // The variation is forced by side: left doors end on 0 and right doors on 1. For example,
        // a right door with variation 3 maps to 1 and shows variation02, while a left door with 1
        // maps to 0.
        if (passageVar == 2 || passageVar == 3)
        {
            passageVar = (isLeft) ? 0 : 1;
        }

        if (isLeft == true && passageVar == 1)
        {
            passageVar = 0;
        }
        if (isLeft == false && passageVar == 0)
        {
            passageVar = 1;
        }
        SetPassage(obj, passageVar);
    }

    /// <summary>
    /// A plain passage hides every special block and every door piece, then shows one variation.
    /// </summary>
    void CreatePassage(GameObject obj, int passageVar)
    {
        Transform tr = obj.transform.FindChild("d_junction");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_dead_end");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_goal");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_stair_down");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_stair_up");
        SetActiveObject(false, tr.gameObject);

        tr = obj.transform.FindChild("d_passage/door_L");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_passage/door_R");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_passage/door_L_mark1");//通路の場合、ここは表示しない
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_passage/door_R_mark1");//通路の場合、ここは表示しない
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_passage/door_L_mark2");
        SetActiveObject(false, tr.gameObject);
        tr = obj.transform.FindChild("d_passage/door_R_mark2");
        SetActiveObject(false, tr.gameObject);
        SetPassage(obj, passageVar);
    }

    /// <summary>
    /// Variations are numbered from 1 in the prefab, so useVar is shifted: 0 shows variation01 and
    /// 3 shows variation04. All four are hidden first so that only one stays active.
    /// </summary>
    void SetPassage(GameObject obj, int useVar)
    {
        useVar++;
        for (int i=0;i< PASSAGE_VAR_NUM;i++)
        {
            Transform tr = obj.transform.FindChild("d_passage/variation"+(i+1).ToString("00"));
            SetActiveObject(false, tr.gameObject);
        }
        Transform tr2 = obj.transform.FindChild("d_passage/variation" + useVar.ToString("00"));
        SetActiveObject(true, tr2.gameObject);
    }



}
