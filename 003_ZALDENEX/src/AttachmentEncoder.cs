/*
 * AttachmentInfo describes a card or an item attached to a present or trade entry, and
 * AttachmentEncoder flattens an array of them into parallel int arrays. An AttachmentInfo is built
 * from a CocktailInfo, a CardInfo, a server trade entry or another AttachmentInfo. Fields that a
 * constructor does not set keep the defaults from the type-only constructor. Level and Personal
 * use ITEM_EVERYTHING (-1) as a wildcard, which SetCardDetail can set and the matching methods
 * skip. Each encoder list has one entry per info in array order, so index i of every list
 * describes the same attachment.
 */
using System;
using System.Collections.Generic;
using MsgPack;

using ZALDENEX.Net;
using UnityEngine;

//アタッチ情報エンコーダ
public class AttachmentEncoder
{
    /// <summary>
    /// Each Get method reads this array afresh, so changes to the array or its entries show up in
    /// later calls.
    /// </summary>
    AttachmentInfo[] m_Info;

    public AttachmentEncoder(AttachmentInfo[] info)
    {
        m_Info = info;
    }

    public int[] GetItemTypeList()
    {
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();

        for (int i=0; i < m_Info.Length; i++)
        {
            // Type codes are card 1, item 2 and any other value 0. For example, an eItem entry
            // (enum value 1) is written as 2.
            switch ((AttachmentInfo.EItemType)(m_Info[i].ItemType))
            {
                case AttachmentInfo.EItemType.eCard:
                    list.Add(1);
                    break;
                case AttachmentInfo.EItemType.eItem:
                    list.Add(2);
                    break;
                default:
                    list.Add(0);
                    break;
            }
        }

        return list.ToArray();
    }
    public int[] GetIdxList()
    {
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();

        for (int i = 0; i < m_Info.Length; i++)
        {
            list.Add(m_Info[i].Index);
        }

        return list.ToArray();
    }
    public int[] GetNumList()
    {
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();

        for (int i = 0; i < m_Info.Length; i++)
        {
            list.Add(m_Info[i].Num);
        }

        return list.ToArray();
    }
    public int[] GetTemplateIdList()
    {
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        for (int i = 0; i < m_Info.Length; i++)
        {
            list.Add(m_Info[i].TemplateId);
        }

        return list.ToArray();
    }
    /// <summary>
    /// When create is false, cards get -1 and non-cards keep their level.
    /// </summary>
    public int[] GetLevelList(bool create = true)
    {
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        for (int i = 0; i < m_Info.Length; i++)
        {
            // With create true, [card level 10, item level 0] gives [10, 0]. With create false, it
            // gives [-1, 0].
            if (!m_Info[i].isCard || create)
            {
                list.Add(m_Info[i].Level);
            }
            else
            {
                list.Add(-1);
            }
        }

        return list.ToArray();
    }
    public int[] GetPersonalList(bool create = true)
    {
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        for (int i = 0; i < m_Info.Length; i++)
        {
            // Personal is returned as stored, so wildcard entries give -1.
            list.Add(m_Info[i].Personal);
        }
    
        return list.ToArray();
    }
}

//アタッチ情報
public class AttachmentInfo
{
    /// <summary>
    /// eCard is 0 and eItem is 1. ItemType exposes these raw values, while PresentType, GetItemType
    /// and the encoder map them to 1 for cards and 2 for items.
    /// </summary>
    public enum EItemType
    {
        eCard,      //武器
        eItem,      //アイテム
    }
    /// <summary>
    /// Level choices that SetCardDetail reads, numbered 0 to 3 in this order.
    /// </summary>
    public enum ELevelIdx
    {
        eLevel_Everything = 0,
        eLevel_Min,
        eLevel_Max,
        eLevel_ReDeath_Max,
    }
    public const int INVALID_DATA = 0;
    /// <summary>
    /// Wildcard for Level and Personal. isLevel and isPersonal return false for it, and the
    /// matching methods then skip that field.
    /// </summary>
    public const int ITEM_EVERYTHING = -1;        //全て

    #region プロパティ
    /// <summary>
    /// Zero unless the info is built from a trade entry. IsFixed compares it too.
    /// </summary>
    public int EntryIdx { get; private set; }

    //アイテムタイプ
    public int ItemType { get { return (int)m_Type; } }
    public int PresentType
    {
        get
        {
            if (m_Type == EItemType.eItem)
                return 2;

            return 1;
        }
    }
    public int TemplateId
    {
        get;
        private set;
    }
    //個数
    public int Num
    {
        get;
        private set;
    }
    //一意ID
    public int Index
    {
        get;
        private set;
    }
    //レベル
    public int Level
    {
        get;
        private set;
    }
    //性格
    public int Personal
    {
        get;
        private set;
    }
    public bool isLevel
    {
        get { return Level != ITEM_EVERYTHING; }
    }

    //性格補正
    public bool isPersonal
    {
        get { return Personal != ITEM_EVERYTHING; }
    }

    public int ReincarnateCount { get; private set; }

    //アイテム
    public bool isCocktail
    {
        get { return m_Cocktail != null; }
    }
    public CocktailInfo Cocktail
    {
        get { return m_Cocktail; }
    }
    //カード
    public bool isCard
    {
        get { return m_Card != null; }
    }
    public CardInfo Card
    {
        get { return m_Card; }
    }

    public bool isReDeath
    {
        get
        {
            if (!isCard)
                return false;
            if (ReincarnateCount == 0)
                return false;
            return true;
        }
    }
    #endregion


    #region メンバ
    private EItemType m_Type;
    private CocktailInfo m_Cocktail;
    private CardInfo m_Card;
    #endregion


    #region コンストラクタ
    /// <summary>
    /// Every constructor except the copy constructor chains to this one. It sets all numbers to
    /// zero and leaves Card and Cocktail null.
    /// </summary>
    public AttachmentInfo(EItemType type)
    {
        EntryIdx = 0;
        m_Type = type;
        TemplateId = 0;
        Num = 0;
        Index = 0;
        Level = 0;
        Personal = 0;
    }
    public AttachmentInfo(CocktailInfo info, int num)
        : this(EItemType.eItem)
    {
        m_Cocktail = info;
        m_Type = EItemType.eItem;
        TemplateId = info.TemplateID;
        Index = info.ItemIndex;

        Num = num;
    }
    public AttachmentInfo(CardInfo card)
        : this(EItemType.eCard)
    {
        m_Card = card;
        TemplateId = m_Card.BaseCard.TemplateID;
        Index = m_Card.UniqueCardID;
        Level = m_Card.Level;
        ReincarnateCount = m_Card.ReincarnateCount;

        // When TradePersonality is 14, the card's own Personality is used instead.
        if (m_Card.TradePersonality == 14)
            Personal = (int)m_Card.Personality;
        else
            Personal = m_Card.TradePersonality;
    }
    //プレゼント
    public AttachmentInfo(RocTradeEntry roc)
        : this(EItemType.eItem)
    {
        EntryIdx = roc.EntryIndex;

        // Unlisted types keep the eItem type, zero template, index, level and personal values, and
        // no Card or Cocktail.
        switch ((ServerDefine)roc.Type)
        {
            case ServerDefine.ACCOUNT_STATUS_CONSTRAINT://カード
                m_Type = EItemType.eCard;
                m_Card = CardInfo.CreateCard(roc);
                TemplateId = m_Card.BaseCard.TemplateID;
                // For cards, Value is stored as the unique index. For items, Value is the count,
                // and Index comes from EntryIndex.
                Index = roc.Value;
                Level = roc.CardLevel;
                Personal = roc.CardPersonality;
                ReincarnateCount = roc.CardReincarnateCount;
                break;
            case ServerDefine.ACCOUNT_STATUS_DENIED://アイテム
                m_Type = EItemType.eItem;
                m_Cocktail = new CocktailInfo(roc);
                TemplateId = m_Cocktail.TemplateID;
                Index = roc.EntryIndex;
                Num = roc.Value;
                break;
            default:
                break;
        }

    }
    public AttachmentInfo(AttachmentInfo other)
    {
        EntryIdx = other.EntryIdx;
        m_Type = other.m_Type;
        m_Card = other.m_Card;
        m_Cocktail = other.m_Cocktail;
        TemplateId = other.TemplateId;
        Index = other.Index;
        Level = other.Level;
        Personal = other.Personal;
        Num = other.Num;
    }
    #endregion


    #region パブリック関数
    //個数変更
    public void SetNum(int num)
    {
        // Only items take a count. Negative values clamp to zero, so SetNum(-3) gives 0, and cards
        // ignore the call.
        if (ItemType == (int)EItemType.eItem)
            Num = Mathf.Max(0, num);
    }
    public void AddNum(int num)
    {
        // Unlike SetNum, this does not clamp: a Num of 3 plus -5 gives -2.
        if(ItemType==(int)EItemType.eItem)
            Num += num;
    }
    public int GetItemType()
    {
        switch ((AttachmentInfo.EItemType)ItemType)
        {
            case EItemType.eCard:
                return 1;
            default:
                break;
        }

        return 2;
    }

    //カード用詳細設定
    public void SetCardDetail( int personality, int levelIdx )
    {
        // Without a card, both fields become wildcards and levelIdx is ignored.
        if (Card == null)
        {
            Personal = ITEM_EVERYTHING;
            Level = ITEM_EVERYTHING;
            return;
        }

        // Values above 7 become the wildcard, and values up to 7 are kept as given.
        if (personality > 7)
        {
            Personal = ITEM_EVERYTHING;
        }
        else
        {
            Personal = personality;
        }

        // eLevel_Min gives level 1 and eLevel_Everything gives the wildcard. eLevel_ReDeath_Max
        // gives the template's post-transmigration maximum. eLevel_Max, or any unlisted index,
        // gives the card's LevelMax.
        if ( levelIdx == (int)ELevelIdx.eLevel_Min )
        {
            Level = 1;
        }
        else if (levelIdx == (int)ELevelIdx.eLevel_Everything)
        {
            Level = ITEM_EVERYTHING;
        }
        else if (levelIdx == (int)ELevelIdx.eLevel_ReDeath_Max)
        {
            Level = CardInfo.GetLevelMaxAfterTransmigration(Card.BaseCard.TemplateID);
        }
        else
        {
            Level = Card.LevelMax;
        }
    }
    #endregion

    #region マッチング
    //完全一致
    public bool IsFixed(AttachmentInfo other)
    {
        // Every identity field must match exactly, including wildcard -1 values and EntryIdx. Num
        // is not compared.
        if (ItemType != other.ItemType)
            return false;
        if (TemplateId != other.TemplateId)
            return false;
        if (Index != other.Index)
            return false;
        if (Level != other.Level)
            return false;
        if (Personal != other.Personal)
            return false;
        if (EntryIdx != other.EntryIdx)
            return false;

        return true;
    }
    public bool IsFixedCardItem(AttachmentInfo other)
    {
        if (!isCard || !other.isCard)
            return false;
        if (TemplateId != other.TemplateId)
            return false;

        // Wildcards are checked on this side only: a Level of -1 here matches any level on other,
        // but not the reverse.
        if (isLevel &&
            Level != other.Level)
            return false;

        if (isPersonal &&
            Personal != other.Personal)
            return false;

        return true;
    }
    //マッチング確認
    public bool IsCardMatch(CardInfo other, bool isPerfect)
    {
        //カードでは無い場合
        if (!isCard || ItemType != (int)EItemType.eCard)
            return false;
        //テンプレートIDが違う場合
        if (TemplateId != other.BaseCard.TemplateID)
            return false;
        //売却候補のカードが性格無しだった場合
        if ((int)other.Personality >= 8)
            return false;

        //性格フリーでは無い場合に性格が一緒なのが前提
        if (isPersonal &&
            Personal != (int)other.Personality)
            return false;


        //レベル機能有効かつレベル不一致の場合
        if (isLevel && Level != other.Level)
            return false;


        // Up to this point, any card with the same template, personality and level matches.
        // isPerfect also requires the same unique card, read from this info's own Card, which the
        // isCard check guarantees is set.
        if (!isPerfect)
            return true;

        //ユニークカードではなかった
        if (Card.UniqueCardID != other.UniqueCardID)
            return false;

        return true;
    }
    #endregion
}
