/*
 * Extends the card info record with the card image payloads. Unpack reads IDs and their bytes
 * together from an uncompressed stream into ImgIDList and ABundleList. WriteTo stores the payloads
 * with one batched file write, and the info record is saved separately.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using UnityEngine;

    public class CardPackData : CardPackDataInfo
    {
        /// <summary>
        /// Image ID to payload; the keys are used unchanged as file names.
        /// </summary>
        public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

        public CardPackData()
        {
        }

        /// <summary>
        /// Both arrays come from enumerating the same unchanged dictionary, so index i in each
        /// refers to the same entry, for example "fx/a.dat" paired with a's bytes.
        /// </summary>
        public void WriteTo(string rootDir, string path)
        {
            ZALDENEX.IO.File.WriteAllBytes(this.ABundleList.Select(i => path +  "/" + i.Key + FILE_EXTENSION).ToArray(), this.ABundleList.Select(i => i.Value.data).ToArray());
        }

        /// <summary>
        /// Reads the raw bytes with no zlib step through the virtual Unpack.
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
        /// The count is read before any entry. A negative count throws when the array is created.
        /// The list and dictionary are replaced up front, so a failure partway leaves them partly
        /// filled.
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
                // A '/' or '\' in an ID throws InvalidDataException before the entry is stored.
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
