/*
 * Holds a pack's ID and Version and writes or reads them as two 32-bit integers in a fixed order,
 * with Dump logging both to the Unity console.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.IO;
    using UnityEngine;

    public class AttributeIconPackInfo
    {
        public AttributeIconPackInfo(int id, int version)
        {
            this.ID = id;
            this.Version = version;
        }

        public AttributeIconPackInfo()
        {
        }

        public int ID { get; protected set; }

        public int Version { get; protected set; }

        /// <summary>
        /// Writes ID and then Version, eight bytes in BinaryWriter's little-endian form; Unpack
        /// must read them back in the same order.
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
