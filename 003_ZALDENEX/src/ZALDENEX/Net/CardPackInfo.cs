/*
 * Carries a card pack's ID and Version, writes and reads them as two Int32 values and can print
 * them with Dump.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.IO;
    using UnityEngine;

    public class CardPackInfo
    {
        public CardPackInfo(int id, int version)
        {
            this.ID = id;
            this.Version = version;
        }

        public CardPackInfo()
        {
        }

        public int ID { get; protected set; }

        public int Version { get; protected set; }

        /// <summary>
        /// The order is ID, then Version; Unpack mirrors it, and subclasses add their fields after
        /// these 8 bytes.
        /// </summary>
        public virtual void Pack(BinaryWriter writer)
        {
            writer.Write(this.ID);
            writer.Write(this.Version);
        }
        public virtual void Unpack(BinaryReader reader)
        {
            this.ID = reader.ReadInt32();
            this.Version = reader.ReadInt32();
        }

        public void Dump()
        {
            string text = string.Empty;

            text += "ID      : " + this.ID + "\n";
            text += "Version : " + this.Version + "\n";

            Debug.Log(text);
        }
    }
}
