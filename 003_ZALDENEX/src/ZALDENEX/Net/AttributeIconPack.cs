/*
 * Reads and writes attribute icon pack records as binary. AttributeIconPackDataInfo holds the base
 * record plus a list of image names. It round-trips either through zlib-compressed files named by
 * ID under a root directory, or through a length-prefixed uncompressed block in a shared stream,
 * and it can delete the per-image .dat files it names. AttributeIconPackData parses a different
 * layout in which each image name is followed by its bytes. It keeps those bytes in ABundleList so
 * WriteTo can save one .dat file per image.
 */
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zlib;
using System.IO;
using File = ZALDENEX.IO.File;
using System;

namespace ZALDENEX.Net
{
    public class AttributeIconPackDataInfo : AttributeIconPackInfo, IPackDataInfo
    {
        /// <summary>
        /// Appended to each image name to form its file name; for example, image "a1" in folder "d"
        /// becomes "d/a1.dat".
        /// </summary>
        public const string FILE_EXTENSION = ".dat";

        public AttributeIconPackDataInfo()
        {
            // Starts empty rather than null, so packing an unloaded record writes a count of 0
            // instead of throwing.
            this.ImgIDList = new string[0];
        }
        
        public string[] ImgIDList { get; protected set; }

        public override void Pack(BinaryWriter writer)
        {
            PackEx(writer);
        }

        /// <summary>
        /// Layout is the base fields, then an Int32 count, then each name as a BinaryWriter
        /// length-prefixed string; UnpackEx reads back in exactly this order.
        /// </summary>
        void PackEx(BinaryWriter writer)
        {
            base.Pack(writer);
            writer.Write(ImgIDList.Length);
            for (int i = 0; i < ImgIDList.Length; i++)
            {
                writer.Write(ImgIDList[i]);
            }
        }

        public override void Unpack(BinaryReader reader)
        {
            UnpackEx(reader);
        }

        /// <summary>
        /// Being non-virtual, this keeps the info layout for LoadFrom and ReadFrom even when a
        /// subclass overrides Unpack. A negative count makes the array allocation throw before any
        /// name is read.
        /// </summary>
        void UnpackEx(BinaryReader reader)
        {
            base.Unpack(reader);

            ImgIDList = new string[reader.ReadInt32()];
            for (int i = 0; i < ImgIDList.Length; i++)
            {
                ImgIDList[i] = reader.ReadString();
            }
        }

        /// <summary>
        /// Reads the file at rootDir/id and hands the bytes to the virtual LoadFrom. On an
        /// AttributeIconPackData, that override parses them uncompressed in its own layout.
        /// </summary>
        public AttributeIconPackDataInfo LoadFrom(string rootDir, int id)
        {
            LoadFrom(File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())));
            return this;
        }

        public virtual void LoadFrom(byte[] data)
        {
            // Files written by WriteTo(string) are zlib-compressed, so the buffer is inflated
            // before unpacking.
            data = ZlibStream.UncompressBuffer(data);
            using (MemoryStream uncompStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(uncompStream))
                {
                    UnpackEx(reader);
                }
            }
        }

        public void WriteTo(string rootDir)
        {
            using (MemoryStream compStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(compStream))
                {
                    PackEx(writer);
                }
                // MemoryStream.ToArray still returns the bytes after the writer has closed the
                // stream. The compressed result goes to rootDir/ID, the same path that
                // LoadFrom(rootDir, ID) reads.
                File.WriteAllBytes(GetInfoDataLocalPath(rootDir), ZlibStream.CompressBuffer(compStream.ToArray()));
            }
        }

        /// <summary>
        /// rootDir locates the info file and path locates the image files. Each image file is
        /// removed only if it resolves inside path, and the info file is removed last.
        /// </summary>
        public void DeletePackData(string rootDir,string path)
        {
            string strSrc;
            foreach ( var img in ImgIDList )
            {
                strSrc = "/" + img + FILE_EXTENSION;
                if ( !IsInsideFolder( path, path + strSrc ) )
                {
                    continue;
                }
                File.Delete( path + strSrc );
            }
            File.Delete(GetInfoDataLocalPath(rootDir));

        }

        /// <summary>
        /// GetFullPath applies ".." segments before an ordinal, case-sensitive prefix test. The
        /// trailing "/" stops a sibling folder from passing: folder "/d/ab" becomes "/d/ab/", which
        /// "/d/abc/x.dat" does not start with. Likewise, image "../x" gives "/d/ab/../x.dat", which
        /// resolves to "/d/x.dat" and is skipped.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string baseFull = Path.GetFullPath(folder + "/");
            string fileFull = Path.GetFullPath(filePath);
            return fileFull.StartsWith(baseFull, StringComparison.Ordinal);
        }

        public string GetInfoDataLocalPath(string rootDir)
        {
            return GetLocalPath(rootDir, ID.ToString());
        }

        public static string GetLocalPath(string rootDir,string id)
        {
            return rootDir + "/" + id;
        }

        /// <summary>
        /// Counterpart of WriteTo(BinaryWriter): an Int32 byte count, then that many uncompressed
        /// bytes in the info layout. If the stream ends early, ReadBytes returns fewer bytes and
        /// unpacking then fails with an end-of-stream error.
        /// </summary>
        public void ReadFrom(BinaryReader stream)
        {
            int size = stream.ReadInt32();
            byte[] uncompData = stream.ReadBytes(size);

            using (MemoryStream ms = new MemoryStream(uncompData))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    UnpackEx(reader);
                }
            }
        }

        /// <summary>
        /// Packs into a separate buffer first so the byte count can be written ahead of the data.
        /// </summary>
        public void WriteTo(BinaryWriter stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(ms))
                {
                    PackEx( writer );
                }

                var data = ms.ToArray();

                stream.Write(data.Length);
                stream.Write(data);

            }
        }

        /// <summary>
        /// Exposes the inherited ID through the interface explicitly.
        /// </summary>
        int IPackDataInfo.ID
        {
            get { return ID; }
        }

    }
    //バイナリデータへの変換
    public class AttributeIconPackData : AttributeIconPackDataInfo
    {
        /// <summary>
        /// Maps each image name to its raw bytes; Unpack fills it in the same order as ImgIDList.
        /// </summary>
        public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();
        

        public AttributeIconPackData()
        {
        }

        /// <summary>
        /// Writes each bundle to path/name.dat and skips any name that would resolve outside path.
        /// </summary>
        public void WriteTo(string rootDir, string path)
        {
            foreach (var img in ABundleList)
            {
                string filePath = path + "/" + img.Key + FILE_EXTENSION;
                if (!IsInsideFolder(path, filePath))
                {
                    continue;
                }
                File.WriteAllBytes(filePath, img.Value.data);
            }
        }

        /// <summary>
        /// Same containment test as in the base class: both paths are resolved to full form and
        /// compared by ordinal prefix, with a trailing "/" on the folder.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string baseFull = Path.GetFullPath(folder + "/");
            string fileFull = Path.GetFullPath(filePath);
            return fileFull.StartsWith(baseFull, StringComparison.Ordinal);
        }

        /// <summary>
        /// Unlike the base version, the buffer is read as-is with no zlib step, and the overridden
        /// Unpack below is used.
        /// </summary>
        public override void LoadFrom(byte[] data)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            {
                Unpack(reader);
            }
        }

        /// <summary>
        /// Reads its own layout instead of calling base.Unpack: Int32 ID, Int32 Version, Int32
        /// count, then for each image a name string, an Int32 length and that many bytes. A
        /// repeated name makes Dictionary.Add throw, which leaves both lists partly filled.
        /// </summary>
        public override void Unpack(BinaryReader reader)
        {
            ID = reader.ReadInt32();
            Version = reader.ReadInt32();
           

            int size = reader.ReadInt32();
            ImgIDList = new string[size];
            // Cleared so that a reused instance holds only the entries from this read.
            ABundleList.Clear();

            for (int i = 0; i < size; ++i)
            {
                string rName = reader.ReadString();

                var abd = new ABundle();
                abd.data = reader.ReadBytes(reader.ReadInt32());

                ImgIDList[i] = rName;
                ABundleList.Add(rName, abd);
             }
        }

       

        public class ABundle
        {
            public byte[] data;
        }
    }
}
