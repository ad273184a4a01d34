/*
 * Stores one completed flag per ETutorial value below Max and packs them as an array of booleans
 * in enum order. Flags start false from Init in the constructor. SetFlag only sets a flag to true,
 * and otherwise flags change only through Unpack.
 */
using System;
using MsgPack;

namespace ZALDENEX
{
    public class TutorialData : IMsgPackSerializable
    {
        bool[] m_IsEndTutorial = new bool[(int)ETutorial.Max];

        public TutorialData()
        {
            Init();
        }

        public void Dump()
        {
            string dump = "IsEndTutorial : \n";
            for (int i = 0; i < (int)ETutorial.Max; i++)
            {
                dump += m_IsEndTutorial[i].ToString() + ", ";
            }
        }

        /// <summary>
        /// チュートリアルのフラグを取得する
        /// </summary>
        /// <param name="tutorial">チュートリアルの列挙型</param>
        /// <returns>チュートリアルのフラグが立っているなら true が、それ以外なら false が返る</returns>
        public bool GetFlag(ETutorial tutorial)
        {
            return m_IsEndTutorial[(int)tutorial];
        }

        /// <summary>
        /// チュートリアルのフラグを設定する
        /// </summary>
        /// <param name="tutorial">チュートリアルの列挙型</param>
        public void SetFlag(ETutorial tutorial)
        {
            m_IsEndTutorial[(int)tutorial] = true;
        }

        public object[] Pack()
        {
            object[] list = new object[(int)ETutorial.Max];
            for (int i = 0; i < (int)ETutorial.Max; i++)
            {
                list[i] = (Boolean)m_IsEndTutorial[i];
            }

            return list;
        }
        public void Unpack(object[] list)
        {
            // A null or empty list leaves the current flags unchanged.
            if (list == null || list.Length == 0)
                return;

            for (int i = 0; i < (int)ETutorial.Max; i++)
            {
                // A shorter saved list fills the rest with false: with 3 saved flags and a Max of
                // 5, flags 3 and 4 become false. Extra saved entries are ignored.
                if (i >= list.Length)
                    m_IsEndTutorial[i] = false;
                else
                    m_IsEndTutorial[i] = Convert.ToBoolean(list[i]);
            }
        }

        private void Init()
        {
            for (int i = 0; i < (int)ETutorial.Max; i++)
            {
                m_IsEndTutorial[i] = false;
            }
        }
    }
}
