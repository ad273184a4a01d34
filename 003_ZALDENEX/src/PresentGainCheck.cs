/*
 * Tracks current holdings and limits for each resource, so presents can be checked one after
 * another for whether receiving them would go over a limit. Init fills m_NumInfo and m_MaxInfo
 * from the player's current values. Resource kinds use "type" plus the enum number as their key,
 * and each item in the Tm_item parameter table uses "item" plus its template id in hex. Init must
 * run once before Check; a second run throws, because Dictionary.Add rejects duplicate keys. Check
 * keeps every accepted present's addition, so later checks are made against the running total.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

public class PresentGainCheck {
    public PresentGainCheck() { }

    private Dictionary<string, int> m_NumInfo = new Dictionary<string, int>();
    private Dictionary<string, int> m_MaxInfo = new Dictionary<string, int>();
    private Dictionary<string, int> m_PreNumInfo;

    public void Init() {
        AddInfo(MakeKey(ServerDefine.ACCOUNT_STATUS_CONSTRAINT), GameMng.Inst.PlayerInfo.Card.Num, GameMng.Inst.PlayerInfo.Card.MaxCard);
        AddInfo(MakeKey(ServerDefine.ACCOUNT_STATUS_TRANSFER), GameMng.Inst.PlayerInfo.Value.GP, 999999);
        // These limits are fixed numbers, while the limits for items come from each entry's
        // count_max.
        AddInfo(MakeKey(ServerDefine.DLG_MAINTENANCE), GameMng.Inst.PlayerInfo.Value.HuntTicket, 5);
        AddInfo(MakeKey(ServerDefine.NODLG_BOOT), GameMng.Inst.PlayerInfo.Value.SpecialHuntTicket, 99);
        AddInfo(MakeKey(ServerDefine.ITEM_TYPE_GEM_INT), GameMng.Inst.PlayerInfo.Value.ColosseumTicket, 5);
        AddInfo(MakeKey(ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET), GameMng.Inst.PlayerInfo.Value.Coin, int.MaxValue);
        AddInfo(MakeKey(ServerDefine.ITEM_TYPE_ABILITY_RESET), GameMng.Inst.PlayerInfo.HPMax, int.MaxValue);
        AddInfo(MakeKey(ServerDefine.PRESENT_TYPE_EQUIP), GameMng.Inst.PlayerInfo.Equip.EquipItemsCount, 500);

        var aTm_item = ZALDENEXApp.SharedInstance.ParamManager.GetParam<ZALDENEX.Net.Tm_item>();
        foreach (Tm_item_list list in aTm_item.items) {
            AddInfo(MakeKey(list.item_template_id), GameMng.Inst.PlayerInfo.Value.Item.GetCnt(list.item_template_id), list.count_max);
        }
    }

    /// <summary>
    /// Returns true and keeps the addition when the result is within the limit; otherwise it
    /// restores the snapshot taken at the start of this call and returns false.
    /// </summary>
    public bool Check(ServerDefine PresentType, int PresentTemplateID, int PresentValu) {
        SaveInfo();

        string key = AddContent(PresentType, PresentTemplateID, PresentValu);

        if (CheckOver(key)) {
            RevertInfo();
            return false;
        } else {
            return true;
        }
    }

    //キー値の作成
    string MakeKey(ServerDefine serverDefine) {
        return ("type" + (int)serverDefine);
    }
    string MakeKey(int templateID) {
        // The template id is formatted in hex, so template 255 gives the key "item" + "ff".
        return ("item" + templateID.ToString("x"));
    }

    void AddInfo(string key, int now, int max) {
        m_NumInfo.Add(key, now);
        m_MaxInfo.Add(key, max);
    }

    //キー値の保存
    void SaveInfo() {
        // The values are copied into a new dictionary, because RevertInfo swaps in the whole saved
        // dictionary rather than copying it back.
        m_PreNumInfo = new Dictionary<string, int>();
        foreach (string key in m_NumInfo.Keys) {
            if (!m_PreNumInfo.ContainsKey(key)) {
                m_PreNumInfo[key] = m_NumInfo[key];
            }
        }
    }
    void RevertInfo() {
        m_NumInfo = m_PreNumInfo;
        m_PreNumInfo = null;
    }

    //キー値の加算
    string AddContent(ServerDefine PresentType, int PresentTemplateID, int PresentValu) {
        string key = string.Empty;
        int add = 0;

        // This type counts one per present regardless of its value. ITEM_TYPE_GEM_ABI is not
        // tracked and returns null, which CheckOver treats as within the limit.
        // ITEM_TYPE_ABILITY_RESET adds double, so a value of 10 adds 20. ACCOUNT_STATUS_DENIED is
        // keyed by template id, and every other type is keyed by the type itself.
        if (PresentType == ServerDefine.ACCOUNT_STATUS_CONSTRAINT) {
            key = MakeKey(PresentType);
            add = 1;
        } else if (PresentType == ServerDefine.ITEM_TYPE_GEM_ABI) {
            return null;
        } else if (PresentType == ServerDefine.ITEM_TYPE_ABILITY_RESET) {
            key = MakeKey(PresentType);
            add = PresentValu * 2;
        } else if (PresentType != ServerDefine.ACCOUNT_STATUS_DENIED) {
            key = MakeKey(PresentType);
            add = PresentValu;
        } else {
            key = MakeKey(PresentTemplateID);
            add = PresentValu;
        }

        // The key must have been registered by Init, because the += indexer throws
        // KeyNotFoundException for an unknown key.
        m_NumInfo[key] += add;
        return key;
    }

    //キー値のオーバーチェック
    bool CheckOver(string key) {
        if (key == null) {
            return false;
        }
        // Reaching the limit exactly is allowed: a hunt ticket count of 4 plus 1 makes 5 and
        // passes, while 4 plus 2 makes 6 and fails.
        if (m_NumInfo[key] > m_MaxInfo[key]) {
            return true;
        } else {
            return false;
        }
    }
}
