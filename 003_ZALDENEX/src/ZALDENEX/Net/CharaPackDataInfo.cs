/*
 * Records a character pack's ID, Version and image IDs and saves them as a zlib-compressed file
 * rootDir/ID or as a size-prefixed frame inside another stream. All formats share PackEx and
 * UnpackEx: the base fields, a count, and one string per ID. DeletePackData removes the image .dat
 * files from the given directory and then the record file.
 */
namespace ZALDENEX.Net
{
    using Ionic.Zlib;
    using System.IO;
    using System.Linq;
    using ZALDENEX.IO;

    public class CharaPackDataInfo : CharaPackInfo, IPackDataInfo
    {
        public const string FILE_EXTENSION = ".dat";
        public CharaPackDataInfo()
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
        /// Loads rootDir/id, for example "chara/5", and returns this; on a CharaPackData instance
        /// the overridden LoadFrom parses it.
        /// </summary>
        public CharaPackDataInfo LoadFrom(string rootDir, int id)
        {
            this.LoadFrom(ZALDENEX.IO.File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())));
            return this;
        }

        /// <summary>
        /// Undoes the compression applied by WriteTo(rootDir) before parsing.
        /// </summary>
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
        /// The writer's disposal completes the buffer before ToArray, then the compressed bytes go
        /// to rootDir/ID.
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
        /// Deletes path/ID.dat for each ID, leaving out null IDs and IDs with a slash or backslash,
        /// and finally deletes the info file.
        /// </summary>
        public void DeletePackData(string rootDir, string path)
        {
            foreach (string id in this.ImgIDList)
            {
                if (!IsFileName(id))
                    continue;

                string pathName = "/" + id + CharaPackDataInfo.FILE_EXTENSION;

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
        /// Calls base.Pack because Pack forwards to this method and would recurse otherwise.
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


        /// <summary>
        /// Reads a size and exactly that many bytes, so the caller's stream ends at the frame
        /// boundary; a truncated body surfaces as EndOfStreamException from UnpackEx.
        /// </summary>
        public void ReadFrom(BinaryReader stream)
        {
            int packSize = stream.ReadInt32();
            byte[] data = stream.ReadBytes(packSize);

            using (MemoryStream memStream = new MemoryStream(data))
            using (BinaryReader br = new BinaryReader(memStream))
            {
                UnpackEx(br);
            }
        }

        /// <summary>
        /// Frames the packed record with its length. Two IDs "a" and "b" give a 16-byte body and a
        /// 20-byte frame.
        /// </summary>
        public void WriteTo(BinaryWriter stream)
        {
            using (MemoryStream memStream = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(memStream))
            {
                PackEx(bw);

                byte[] data = memStream.ToArray();
                stream.Write(data.Length);
                stream.Write(data);
            }
        }


        /// <summary>
        /// The interface ID reads the same ID property.
        /// </summary>
        int IPackDataInfo.ID
        {
            get { return ID; }
        }
    }
}
