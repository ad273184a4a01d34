/*
 * Saves whether a mission is running, and its quest ID, as two ints in the order that Pack writes
 * and Unpack reads. Update copies both values from GameMng's MissionInfo and uses 0 for the ID
 * when no mission is running. FileReaded gates LocalData.WriteToQuestData.
 */
using System;

namespace ZALDENEX
{
    public class QuestData : IMsgPackSerializable
    {
        public bool ExecMission
        {
            get { return m_ExecMission > 0; }
        }
        public int ExecMissionQuestID
        {
            get { return m_ExecMissionQuestID; }
        }
        public bool FileReaded
        {
            get { return m_fileReaded; }
            set { m_fileReaded = value; }
        }

        /// <summary>
        /// Stored as 1 or 0 so that it packs as an int. ExecMission treats any value above 0 as
        /// true.
        /// </summary>
        private int m_ExecMission;
        private int m_ExecMissionQuestID;

        private bool m_fileReaded = false;

        public void Dump()
        {
        }

        public object[] Pack()
        {
            object[] param = { m_ExecMission, m_ExecMissionQuestID };
            return param;
        }
        public void Unpack(object[] list)
        {
            m_ExecMission       = Convert.ToInt32(list[0]);
            m_ExecMissionQuestID = Convert.ToInt32(list[1]);
        }

        public void Update()
        {
            m_ExecMission = GameMng.Inst.MissionInfo.ExecMission ? 1 : 0;
            m_ExecMissionQuestID = GameMng.Inst.MissionInfo.ExecMission ?
                GameMng.Inst.MissionInfo.QuestInfo.ID : 0;
        }
    }
}
