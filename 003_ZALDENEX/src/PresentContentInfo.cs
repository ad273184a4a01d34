/*
 * Wraps one RocPresentEntry and exposes its fields as read-only display values; the private
 * setters are empty, so anything assigned to them is discarded. Name and Num are computed again
 * through PresentName on every read. Dispose drops the entry, so the properties must not be read
 * afterwards.
 */
using System;
using ZALDENEX.Net;

public class PresentContentInfo {
    public PresentContentInfo(RocPresentEntry rocPresentEntry) {
        m_RocPresentEntry = rocPresentEntry;
    }

    public string Name { get { return GetName(); } private set { } }
    public int Val { get { return m_RocPresentEntry.Value; } private set { } }
    public string Num { get { return GetNum(); } private set { } }
    public ServerDefine Type { get { return (ServerDefine)m_RocPresentEntry.Type; } private set { } }
    public int TemplateID { get { return m_RocPresentEntry.TemplateId; } private set { } }
    public int ItemNum { get { return m_RocPresentEntry.Value; } }

    public bool isCard { get { return Type == ServerDefine.ACCOUNT_STATUS_CONSTRAINT; } }
    public bool isEquip { get { return Type == ServerDefine.PRESENT_TYPE_EQUIP; } }
    /// <summary>
    /// True only for the same type that isCard tests, and only when CardReincarnateCount is
    /// nonzero.
    /// </summary>
    public bool isReDeath { get { if (Type != ServerDefine.ACCOUNT_STATUS_CONSTRAINT) { return false; } if (m_RocPresentEntry.CardReincarnateCount == 0) { return false; } return true; } }

    RocPresentEntry m_RocPresentEntry;

    public void Dispose() {
        m_RocPresentEntry = null;
    }



    string GetName() {
        return PresentName.GetName(m_RocPresentEntry.Type, m_RocPresentEntry.TemplateId);
    }

    string GetNum() {
        // Cards and equipment always show a quantity of 1 whatever their Value is; every other
        // type shows its Value.
        return PresentName.GetQuantity(m_RocPresentEntry.Type, (isCard || isEquip) ? 1 : m_RocPresentEntry.Value, -1);
    }
}
