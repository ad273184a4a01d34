// Game server stand-in: the seed data file (seed.json) that every file and reply of the server is built from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// The seed data (seed.json beside the program). Its sections:
	///   secret_key            the placeholder key the client signs requests with (NetRequest)
	///   daily_reset_hour_jst  hour (Japan time) at which daily things (login bonus) come round again
	///   tutorial_end_count    tutorial count at which player_increment_tutorial ends the tutorial
	///   version_list          version.dat: columns, and one row per client version
	///   tables                each master-data table: columns (as the Tm_*_list class reads them) and rows
	///   packs                 each pack kind's version list (0_v_v_0.dat): Int32 columns and rows
	///   icon_packs            by pack kind (abundle_itemicon, abundle_charaicon, abundle_card, and abundle_model for the model
	///                         packs), each icon, card or model pack (by ID): its bundles' names
	///   map_packs             each map pack part ("{ID}_{SplitID}", a row of packs.abundle_map): the map it
	///                         holds and the names of the blank assets in its bundle
	///   text_files            per version type: file name → text of a plain file (effect_config.dat, homeicon.dat)
	///   localize              per language directory ("ja", "en"): [key, text] pairs
	///   records               each Roc record the server sends: its class code and its fields in wire
	///                         order, each [name, default value]
	///   new_player            the values a new player starts with (by record field name)
	///   login_bonus           the present of each login bonus day (RocPresentInfo field values), in turn
	///   present_box           the presents every new player's present box starts with (RocPresentInfo field values)
	///   messages              the mail every new player starts with (RocMessage field values)
	///   login_campaign        the present of each login campaign day, in turn (RocPresentInfo field values, its contents
	///                         under Entries as RocPresentEntry values; it goes to the present box); empty when no campaign runs
	/// A seed file may instead name another as its "base" (a path from its own folder): it is then that seed with this
	/// file's sections put over it, an object section one value at a time (e.g. seed-tutorial.json's new_player values).
	/// </summary>
	public class Seed
	{
		private readonly JsonElement m_root;
		private readonly Dictionary<string, RecordTemplate> m_records = new Dictionary<string, RecordTemplate>();

		/// <summary>
		/// One Roc record's wire layout.
		/// </summary>
		public class RecordTemplate
		{
			public int Code;
			public List<KeyValuePair<string, JsonElement>> Fields = new List<KeyValuePair<string, JsonElement>>();
		}

		public Seed(string path)
		{
			m_root = JsonSerializer.SerializeToElement(Load(path));
			foreach (JsonProperty record in m_root.GetProperty("records").EnumerateObject())
			{
				RecordTemplate template = new RecordTemplate();
				template.Code = record.Value.GetProperty("code").GetInt32();
				foreach (JsonElement field in record.Value.GetProperty("fields").EnumerateArray())
				{
					template.Fields.Add(new KeyValuePair<string, JsonElement>(field[0].GetString(), field[1]));
				}
				m_records[record.Name] = template;
			}
			CheckColumns(m_root.GetProperty("version_list"), "version_list");
			foreach (JsonProperty table in m_root.GetProperty("tables").EnumerateObject())
			{
				CheckColumns(table.Value, table.Name);
			}
			foreach (JsonProperty pack in m_root.GetProperty("packs").EnumerateObject())
			{
				CheckColumns(pack.Value, pack.Name);
			}
		}

		/// <summary>
		/// The seed file's sections, put over those of its base seed when it names one.
		/// </summary>
		private static JsonObject Load(string path)
		{
			JsonObject seed = JsonNode.Parse(File.ReadAllText(path)).AsObject();
			JsonNode basePath;
			if (!seed.TryGetPropertyValue("base", out basePath))
			{
				return seed;
			}
			JsonObject merged = Load(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), basePath.GetValue<string>()));
			foreach (KeyValuePair<string, JsonNode> section in seed)
			{
				JsonObject values = section.Value as JsonObject;
				JsonObject target = merged[section.Key] as JsonObject;
				if (section.Key == "base")
				{
					continue;
				}
				if (values != null && target != null)
				{
					foreach (KeyValuePair<string, JsonNode> value in values)
					{
						target[value.Key] = value.Value == null ? null : value.Value.DeepClone();
					}
				}
				else
				{
					merged[section.Key] = section.Value == null ? null : section.Value.DeepClone();
				}
			}
			return merged;
		}

		public string SecretKey { get { return m_root.GetProperty("secret_key").GetString(); } }

		public int DailyResetHourJst { get { return m_root.GetProperty("daily_reset_hour_jst").GetInt32(); } }

		public int TutorialEndCount { get { return m_root.GetProperty("tutorial_end_count").GetInt32(); } }

		public JsonElement NewPlayer { get { return m_root.GetProperty("new_player"); } }

		public JsonElement LoginBonus { get { return m_root.GetProperty("login_bonus"); } }

		/// <summary>The presents every new player's present box starts with (RocPresentInfo field values), in order.</summary>
		public JsonElement PresentBox { get { return m_root.GetProperty("present_box"); } }

		/// <summary>The mail every new player starts with (RocMessage field values), in order.</summary>
		public JsonElement Messages { get { return m_root.GetProperty("messages"); } }

		public JsonElement LoginCampaign { get { return m_root.GetProperty("login_campaign"); } }

		/// <summary>
		/// A top-level section of the seed by name (the sections that one area's calls read); false when the seed has none.
		/// </summary>
		public bool TryGetSection(string name, out JsonElement section)
		{
			return m_root.TryGetProperty(name, out section);
		}

		/// <summary>
		/// The rows of version.dat.
		/// </summary>
		public JsonElement VersionRows { get { return m_root.GetProperty("version_list").GetProperty("rows"); } }

		/// <summary>
		/// The current version of a content type (a version_list column such as "param_game"),
		/// taken from the first row; -1 when there is no such column.
		/// </summary>
		public long GetVersion(string type)
		{
			JsonElement list = m_root.GetProperty("version_list");
			int column = 0;
			foreach (JsonElement name in list.GetProperty("columns").EnumerateArray())
			{
				if (name.GetString() == type)
				{
					return list.GetProperty("rows")[0][column].GetInt64();
				}
				++column;
			}
			return -1;
		}

		/// <summary>
		/// The rows of a master-data table; false when the seed has no such table.
		/// </summary>
		public bool TryGetTable(string name, out JsonElement rows)
		{
			return TryGetRows("tables", name, out rows);
		}

		/// <summary>
		/// The position of a column in a master-data table's rows; -1 when the seed has no such table or column.
		/// </summary>
		public int GetColumn(string table, string column)
		{
			JsonElement found;
			if (!m_root.GetProperty("tables").TryGetProperty(table, out found))
			{
				return -1;
			}
			int at = 0;
			foreach (JsonElement name in found.GetProperty("columns").EnumerateArray())
			{
				if (name.GetString() == column)
				{
					return at;
				}
				at++;
			}
			return -1;
		}

		/// <summary>
		/// The first row of a master-data table whose key column holds key; false when there is none.
		/// </summary>
		public bool TryGetRow(string table, string keyColumn, int key, out JsonElement found)
		{
			JsonElement rows;
			int column = GetColumn(table, keyColumn);
			if (column >= 0 && TryGetTable(table, out rows))
			{
				foreach (JsonElement row in rows.EnumerateArray())
				{
					if (row[column].GetInt32() == key)
					{
						found = row;
						return true;
					}
				}
			}
			found = default(JsonElement);
			return false;
		}

		/// <summary>
		/// The rows of a pack kind's version list; false when the seed has no such kind.
		/// </summary>
		public bool TryGetPacks(string versionType, out JsonElement rows)
		{
			return TryGetRows("packs", versionType, out rows);
		}

		/// <summary>
		/// The map and asset names of a map pack part ("{ID}_{SplitID}"); false when the seed has no such part.
		/// </summary>
		public bool TryGetMapPack(string part, out JsonElement pack)
		{
			return m_root.GetProperty("map_packs").TryGetProperty(part, out pack);
		}

		/// <summary>
		/// The asset names of an icon pack of a pack kind (a row ID of packs.{type}); false when the seed has none.
		/// </summary>
		public bool TryGetIconPack(string type, string id, out JsonElement assets)
		{
			assets = default(JsonElement);
			JsonElement packs;
			return m_root.GetProperty("icon_packs").TryGetProperty(type, out packs) && packs.TryGetProperty(id, out assets);
		}

		/// <summary>
		/// The [key, text] pairs of a language directory; false when the seed has none.
		/// </summary>
		public bool TryGetLocalize(string language, out JsonElement pairs)
		{
			return m_root.GetProperty("localize").TryGetProperty(language, out pairs);
		}

		/// <summary>
		/// The text of a plain file of a version type; false when the seed has none.
		/// </summary>
		public bool TryGetTextFile(string versionType, string name, out string text)
		{
			JsonElement files;
			JsonElement file;
			text = null;
			if (!m_root.TryGetProperty("text_files", out files) || !files.TryGetProperty(versionType, out files) || !files.TryGetProperty(name, out file))
			{
				return false;
			}
			text = file.GetString();
			return true;
		}

		/// <summary>
		/// The wire array of record name: its class code, then each field from values by name, or
		/// the seed's default where values has none.
		/// </summary>
		public List<object> BuildRecord(string name, IDictionary<string, object> values)
		{
			RecordTemplate template = m_records[name];
			List<object> record = new List<object>();
			record.Add(template.Code);
			foreach (KeyValuePair<string, JsonElement> field in template.Fields)
			{
				object value;
				record.Add(values != null && values.TryGetValue(field.Key, out value) ? value : field.Value);
			}
			return record;
		}

		private bool TryGetRows(string section, string name, out JsonElement rows)
		{
			JsonElement table;
			if (m_root.GetProperty(section).TryGetProperty(name, out table))
			{
				rows = table.GetProperty("rows");
				return true;
			}
			rows = default(JsonElement);
			return false;
		}

		private static void CheckColumns(JsonElement table, string name)
		{
			int columns = table.GetProperty("columns").GetArrayLength();
			foreach (JsonElement row in table.GetProperty("rows").EnumerateArray())
			{
				if (row.GetArrayLength() != columns)
				{
					throw new InvalidDataException("seed: a row of " + name + " has " + row.GetArrayLength() + " values for " + columns + " columns");
				}
			}
		}
	}
}
