/*
 * Extends the battle effect info record with the effect payloads. Unpack fills ImgIDList and
 * ABundleList from a single uncompressed stream. WriteTo(rootDir, path) writes only the payload
 * files; the compressed info record has to be saved separately through WriteTo(rootDir).
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    public class BattleEffectPackData : BattleEffectPackDataInfo
    {
        /// <summary>
        /// Maps each image ID to its bytes; the key becomes the file name under path.
        /// </summary>
        public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

        public BattleEffectPackData()
        {
        }

        /// <summary>
        /// Saves each entry as path/key.dat. For example, path "fx" and key "hit" give
        /// "fx/hit.dat". rootDir is not used here.
        /// </summary>
        public void WriteTo(string rootDir, string path)
        {
            foreach (KeyValuePair<string, ABundle> i in this.ABundleList)
            {
                ZALDENEX.IO.File.WriteAllBytes(path + "/" + i.Key + FILE_EXTENSION, i.Value.data);
            }
        }

        /// <summary>
        /// Skips decompression and reads the bytes directly with the virtual Unpack.
        /// </summary>
        public override void LoadFrom(byte[] data)
        {
            using (MemoryStream memStream = new MemoryStream(data))
            using (BinaryReader reader = new BinaryReader(memStream))
            {
                this.Unpack(reader);
            }
        }

        /// <summary>
        /// For each entry, expects a string ID, an int32 length and the payload. ReadBytes returns
        /// fewer bytes if the stream ends early, and a negative count throws. A repeated ID throws
        /// from Dictionary.Add.
        /// </summary>
        public override void Unpack(BinaryReader reader)
        {
            this.ID = reader.ReadInt32();
            this.Version = reader.ReadInt32();

            int ImgCount = reader.ReadInt32();
            this.ImgIDList = new string[ImgCount];
            this.ABundleList.Clear();
            for(int i = 0; i < ImgCount; ++i)
            {
                string id = reader.ReadString();
                // Rejects IDs containing '/' or '\' with InvalidDataException, so each ID maps to
                // one file name in path.
                if (!IsFileName(id))
                    throw new InvalidDataException("Invalid image ID: " + id);

                ABundle bundle = new ABundle();
                bundle.data = reader.ReadBytes(reader.ReadInt32());

                this.ImgIDList[i] = id;
                this.ABundleList.Add(id, bundle);
            }
        }

        private static bool IsFileName(string id)
        {
            return id.IndexOfAny(new[] { '/', '\\' }) < 0;
        }

        public class ABundle
        {
            public byte[] data;
        }
    }
}
