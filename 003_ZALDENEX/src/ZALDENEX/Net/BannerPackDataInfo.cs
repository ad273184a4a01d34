/*
 * Stores a banner pack's ID, Version and image ID list as a zlib-compressed record in the file
 * rootDir/ID, and reads it back the same way. PackEx and UnpackEx define the byte layout: the base
 * fields, then a count, then one string per ID. The load, save and Pack/Unpack paths all go
 * through them. DeletePackData removes the per-image .dat files in a separate directory and then
 * this record.
 */
namespace ZALDENEX.Net
{
    using Ionic.Zlib;
    using System.IO;
    using System.Linq;
    using ZALDENEX.IO;
    using UnityEngine;

    public class BannerPackDataInfo : BannerPackInfo
    {
        public const string FILE_EXTENSION = ".dat";
        public BannerPackDataInfo()
        {
            this.ImgIDList = new string[0];
        }

        public string[] ImgIDList { get; protected set; }

        public override void Pack(BinaryWriter writer)
        {
            this.PackEx(writer);
        }

        public override void Unpack(BinaryReader reader)
        {
            this.UnpackEx(reader);
        }

        /// <summary>
        /// Reads rootDir/id, so "root" and 7 give "root/7". The bytes go to the virtual LoadFrom,
        /// so on a BannerPackData instance its override runs instead.
        /// </summary>
        public BannerPackDataInfo LoadFrom(string rootDir, int id)
        {
            this.LoadFrom(ZALDENEX.IO.File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())));
            return this;
        }

        public virtual void LoadFrom(byte[] data)
        {
            data = ZlibStream.UncompressBuffer(data);

            using (MemoryStream memStream = new MemoryStream(data))
            using (BinaryReader reader = new BinaryReader(memStream))
            {
                this.UnpackEx(reader);
            }            
        }

        /// <summary>
        /// The writer is disposed before ToArray, so every packed byte is already in the stream;
        /// ToArray still works on a closed MemoryStream.
        /// </summary>
        public void WriteTo(string rootDir)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(memStream))
                {
                    this.PackEx(writer);
                }

                byte[] data = memStream.ToArray();

                ZALDENEX.IO.File.WriteAllBytes(this.GetInfoDataLocalPath(rootDir), ZlibStream.CompressBuffer(data));
            }
        }

        /// <summary>
        /// Image files are path/ID.dat, so path "p" and ID "a" give "p/a.dat". An ID that is null
        /// or contains a slash or backslash is skipped and not deleted.
        /// </summary>
        public void DeletePackData(string rootDir, string path)
        {
            foreach (string id in this.ImgIDList)
            {
                if (!IsFileName(id))
                    continue;

                string pathName = "/" + id + BannerPackDataInfo.FILE_EXTENSION;

                ZALDENEX.IO.File.Delete(path + pathName);
            }

            ZALDENEX.IO.File.Delete(GetInfoDataLocalPath(rootDir));
        }

        public string GetInfoDataLocalPath(string rootDir)
        {
            return GetLocalPath(rootDir, this.ID.ToString());
        }

        public static string GetLocalPath(string rootDir, string id)
        {
            return rootDir + "/" + id;
        }

        private static bool IsFileName(string id)
        {
            return id != null && id.IndexOfAny(new[] { '/', '\\' }) < 0;
        }

        /// <summary>
        /// Calls base.Pack and not Pack, because Pack is overridden to call back into here.
        /// </summary>
        private void PackEx(BinaryWriter writer)
        {
            base.Pack(writer);
            writer.Write(this.ImgIDList.Length);
            for (int i = 0; i < this.ImgIDList.Length; i++)
                writer.Write(this.ImgIDList[i]);
        }

        private void UnpackEx(BinaryReader reader)
        {
            base.Unpack(reader);
            this.ImgIDList = new string[reader.ReadInt32()];
            for (int i = 0; i < this.ImgIDList.Length; i++)
                this.ImgIDList[i] = reader.ReadString();
        }
    }
}
