namespace ZALDENEX.Net
{
	/// <summary>
	/// バトルエフェクト設定ファイル: {battle effect files}/effect_config.dat, kept beside the battle
	/// effect packs.
	/// </summary>
	public class EffectConfigFile : CachedDataFile
	{
		// ファイル名
		private static readonly string FILENAME = "effect_config.dat";

		protected override string CachePath
		{
			get { return ClientDefine.BattleEffectDirectoryPath + "/" + FILENAME; }
		}

		protected override string URL
		{
			get { return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VersionType.abundle_battleeffect, FileType.file) + FILENAME; }
		}
	}
}
