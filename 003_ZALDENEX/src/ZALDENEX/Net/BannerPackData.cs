/*
 * Extends the banner info record with the image payloads. Unpack reads image IDs and their bytes
 * from one uncompressed stream into ImgIDList and ABundleList together. WriteTo saves each payload
 * as its own .dat file and then writes the compressed info record through the base class.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    public class BannerPackData : BannerPackDataInfo
    {
        /// <summary>
        /// Keyed by image ID, and each key is also the file name that WriteTo uses.
        /// </summary>
        public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

        public BannerPackData()
        {
        }

        public void WriteTo(string rootDir, string path)
        {
            foreach (KeyValuePair<string, ABundle> i in this.ABundleList)
            {
                ZALDENEX.IO.File.WriteAllBytes(path + "/" + i.Key + FILE_EXTENSION, i.Value.data);
            }

            // Writes the zlib-compressed ID list to rootDir/ID after the payload files.
            this.WriteTo(rootDir);
        }

        /// <summary>
        /// Reads the buffer as it is, with no zlib step, and calls the virtual Unpack so that this
        /// class's entry layout applies.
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
        /// Layout is ID, Version and a count, then for each entry a length-prefixed string ID, an
        /// int32 byte count and that many bytes. A duplicate ID makes Dictionary.Add throw. ID,
        /// Version and a cleared list are already set if a later read fails.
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
                // An ID with '/' or '\' is rejected, so each key names one file directly inside
                // the directory WriteTo is given.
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
