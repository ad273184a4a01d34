// Game server stand-in: the downloadable files of the boot (version list, master-data tables, localisation, pack version lists, map packs).
using System;
using System.Collections.Generic;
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
	///   /data/asset/abundle_map/{ver}/.../{ID}_{SplitID}.dat  a map pack part (MapPackLocalStorage)
	///   /data/asset/{abundle_itemicon|abundle_charaicon|abundle_card|abundle_model}/{ver}/.../{ID}.dat  an icon or card pack
	///                                                         (*PackLocalStorage) or a model pack (ModelPackLocalStorage), alike: its row's two
	///                                                         Int32s, an Int32 count, then each bundle's name, Int32 length and bytes
	///                                                         (a bundle holds one asset, "{name}.prefab", e.g. a UI atlas)
	///   /data/file/{type}/{ver}/.../{name}                    a plain file kept as it comes (CachedDataFile), as UTF-8 text
	///   /data/asset/abundle_banner/{ver}/.../{name}           a banner bundle kept as it comes (BannerAssetManager), likewise
	///   /data/asset/abundle_map/{ver}/.../{map}.mbytes        a multiplay map file (MultiPlayMapInfoDownloader): the seed's
	///                                                         multiplay.maps entry as MsgPackFileRW reads it (a MessagePack
	///                                                         map of MHMapInfo's fields, zlib, encrypted with multiplay.crypt_key)
	/// {ver} must be the seed's current version of that type. The first three are packed as
	/// DataFile does; a pack version list is zlib of an Int32 count, then each row's Int32 values.
	/// A map pack part is its list row's four Int32s, the map's name, the part's name, then the Int32
	/// length and bytes of the asset bundle in the engine stand-in's form (the asset names, one a line).
	/// </summary>
	public class BootFiles
	{
		private const string VERSION_FILE = "/data/common/version.dat";
		private const string BANNER_TYPE = "abundle_banner";
		private const string PACK_LIST_FILE = "0_v_v_0.dat";
		private const string MAP_PACK_TYPE = "abundle_map";
		private const string ITEM_ICON_TYPE = "abundle_itemicon";
		private const string CHARA_ICON_TYPE = "abundle_charaicon";
		/// <summary>Card packs (CardPackLocalStorage) have the icon packs' form: each bundle a card's atlas.</summary>
		private const string CARD_TYPE = "abundle_card";
		private const string MULTIPLAY_MAP_EXT = ".mbytes";
		private const string MODEL_PACK_TYPE = "abundle_model";

		private readonly Seed m_seed;

		public BootFiles(Seed seed)
		{
			m_seed = seed;
		}

		/// <summary>
		/// The rows a master-data table is served with, from its name and the seed's rows; unset, the seed's rows.
		/// </summary>
		public Func<string, JsonElement, object> TableRows { get; set; }

		/// <summary>
		/// Whether version.dat lists a row of the seed's version list; all rows are listed while unset.
		/// </summary>
		public Predicate<JsonElement> IsVersionListed { get; set; }

		/// <summary>
		/// The file at path (no query); null when there is none.
		/// </summary>
		public byte[] Get(string path)
		{
			if (path == VERSION_FILE)
			{
				return DataFile.Pack(ListedVersions());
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
			if ((parts[2] == "file" || type == BANNER_TYPE) && m_seed.TryGetTextFile(type, name, out text))
			{
				return Encoding.UTF8.GetBytes(text);
			}
			if (parts[2] == "file" && parts.Length == 6 && name.EndsWith(".dat"))
			{
				string table = name.Substring(0, name.Length - 4);
				if (!m_seed.TryGetTable(table, out rows))
				{
					return null;
				}
				return DataFile.Pack(TableRows != null ? TableRows(table, rows) : rows);
			}
			if (parts[2] == "asset" && name == PACK_LIST_FILE)
			{
				return m_seed.TryGetPacks(type, out rows) ? PackList(rows) : null;
			}
			if (parts[2] == "asset" && (type == ITEM_ICON_TYPE || type == CHARA_ICON_TYPE || type == CARD_TYPE || type == MODEL_PACK_TYPE) && name.EndsWith(".dat"))
			{
				return IconPack(type, name.Substring(0, name.Length - 4));
			}
			if (parts[2] == "asset" && type == MAP_PACK_TYPE && name.EndsWith(MULTIPLAY_MAP_EXT))
			{
				return MultiplayMap(name.Substring(0, name.Length - MULTIPLAY_MAP_EXT.Length));
			}
			if (parts[2] == "asset" && type == MAP_PACK_TYPE && name.EndsWith(".dat"))
			{
				return MapPack(name.Substring(0, name.Length - 4));
			}
			return null;
		}

		/// <summary>
		/// The map pack part "{ID}_{SplitID}"; null when the seed's map pack list or map packs have no such part.
		/// </summary>
		private byte[] MapPack(string part)
		{
			JsonElement rows;
			JsonElement pack;
			if (!m_seed.TryGetPacks(MAP_PACK_TYPE, out rows) || !m_seed.TryGetMapPack(part, out pack))
			{
				return null;
			}
			foreach (JsonElement row in rows.EnumerateArray())
			{
				if (row[0].GetInt32() + "_" + row[2].GetInt32() != part)
				{
					continue;
				}
				List<string> assets = new List<string>();
				foreach (JsonElement asset in pack.GetProperty("assets").EnumerateArray())
				{
					assets.Add(asset.GetString());
				}
				byte[] bundle = Encoding.UTF8.GetBytes(string.Join("\n", assets));
				using (MemoryStream stream = new MemoryStream())
				{
					using (BinaryWriter writer = new BinaryWriter(stream))
					{
						foreach (JsonElement value in row.EnumerateArray())
						{
							writer.Write(value.GetInt32());
						}
						writer.Write(pack.GetProperty("map").GetString());
						writer.Write(part);
						writer.Write(bundle.Length);
						writer.Write(bundle);
					}
					return stream.ToArray();
				}
			}
			return null;
		}

		/// <summary>
		/// The multiplay map file "{map_object_id}_{wave_index:00}"; null when the seed's multiplay section has no such map.
		/// </summary>
		private byte[] MultiplayMap(string name)
		{
			JsonElement section;
			JsonElement map;
			if (!m_seed.TryGetSection("multiplay", out section) || !section.GetProperty("maps").TryGetProperty(name, out map))
			{
				return null;
			}
			return DataFile.Encrypt(section.GetProperty("crypt_key").GetString(), ZlibStream.CompressBuffer(WireWriter.Pack(map)));
		}

		/// <summary>
		/// The icon pack ID of a pack kind; null when the seed's pack list or icon packs of that kind have no such ID.
		/// </summary>
		private byte[] IconPack(string type, string id)
		{
			JsonElement rows;
			JsonElement assets;
			if (!m_seed.TryGetPacks(type, out rows) || !m_seed.TryGetIconPack(type, id, out assets))
			{
				return null;
			}
			foreach (JsonElement row in rows.EnumerateArray())
			{
				if (row[0].GetInt32().ToString() != id)
				{
					continue;
				}
				using (MemoryStream stream = new MemoryStream())
				{
					using (BinaryWriter writer = new BinaryWriter(stream))
					{
						writer.Write(row[0].GetInt32());
						writer.Write(row[1].GetInt32());
						writer.Write(assets.GetArrayLength());
						foreach (JsonElement asset in assets.EnumerateArray())
						{
							byte[] bundle = Encoding.UTF8.GetBytes(asset.GetString() + ".prefab");
							writer.Write(asset.GetString());
							writer.Write(bundle.Length);
							writer.Write(bundle);
						}
					}
					return stream.ToArray();
				}
			}
			return null;
		}

		/// <summary>
		/// The rows of the seed's version list that version.dat lists.
		/// </summary>
		private List<object> ListedVersions()
		{
			List<object> rows = new List<object>();
			foreach (JsonElement row in m_seed.VersionRows.EnumerateArray())
			{
				if (IsVersionListed == null || IsVersionListed(row))
				{
					rows.Add(row);
				}
			}
			return rows;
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
