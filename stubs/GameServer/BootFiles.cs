// Game server stand-in: the downloadable files of the boot (version list, master-data tables, localisation, pack version lists).
using System.IO;
using System.Text;
using System.Text.Json;
using Ionic.Zlib;

namespace GameServer
{
	/// <summary>
	/// The files the client GETs, by URL path:
	///   /data/common/version.dat                             the version list (VersionManager)
	///   /data/file/{param_game|param_other}/{ver}/{Tm_x}.dat  a master-data table (ParamFile)
	///   /data/file/localize/{ver}/{ja|en}/localize.dat        the text table (Localization)
	///   /data/asset/{type}/{ver}/.../0_v_v_0.dat              a pack kind's version list (*PackLocalStorage)
	///   /data/file/{type}/{ver}/.../{name}                    a plain file kept as it comes (CachedDataFile), as UTF-8 text
	/// {ver} must be the seed's current version of that type. The first three are packed as
	/// DataFile does; a pack version list is zlib of an Int32 count, then each row's Int32 values.
	/// </summary>
	public class BootFiles
	{
		private const string VERSION_FILE = "/data/common/version.dat";
		private const string PACK_LIST_FILE = "0_v_v_0.dat";

		private readonly Seed m_seed;

		public BootFiles(Seed seed)
		{
			m_seed = seed;
		}

		/// <summary>
		/// The file at path (no query); null when there is none.
		/// </summary>
		public byte[] Get(string path)
		{
			if (path == VERSION_FILE)
			{
				return DataFile.Pack(m_seed.VersionRows);
			}

			// "", "data", file kind, version type, version, rest...
			string[] parts = path.Split('/');
			if (parts.Length < 6 || parts[1] != "data" || m_seed.GetVersion(parts[3]).ToString() != parts[4])
			{
				return null;
			}
			string type = parts[3];
			string name = parts[parts.Length - 1];
			JsonElement rows;

			if (parts[2] == "file" && type == "localize" && parts.Length == 7 && name == "localize.dat")
			{
				return m_seed.TryGetLocalize(parts[5], out rows) ? DataFile.Pack(rows) : null;
			}
			string text;
			if (parts[2] == "file" && m_seed.TryGetTextFile(type, name, out text))
			{
				return Encoding.UTF8.GetBytes(text);
			}
			if (parts[2] == "file" && parts.Length == 6 && name.EndsWith(".dat"))
			{
				return m_seed.TryGetTable(name.Substring(0, name.Length - 4), out rows) ? DataFile.Pack(rows) : null;
			}
			if (parts[2] == "asset" && name == PACK_LIST_FILE)
			{
				return m_seed.TryGetPacks(type, out rows) ? PackList(rows) : null;
			}
			return null;
		}

		private static byte[] PackList(JsonElement rows)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(stream))
				{
					writer.Write(rows.GetArrayLength());
					foreach (JsonElement row in rows.EnumerateArray())
					{
						foreach (JsonElement value in row.EnumerateArray())
						{
							writer.Write(value.GetInt32());
						}
					}
				}
				return ZlibStream.CompressBuffer(stream.ToArray());
			}
		}
	}
}
