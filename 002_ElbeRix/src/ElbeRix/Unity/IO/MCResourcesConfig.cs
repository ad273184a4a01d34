/*
 * Reads resource settings from a comma-separated text asset and maps slash-separated directory
 * paths to asset bundle file names. LoadSaveData fills RootDirectory, IsUseAssetBundle and
 * DirectoryNames through ParseSaveString. GetAssetBundleName depends on DirectoryNames, which
 * stays empty until a load, so any non-empty path then maps to the error name.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace ElbeRix.Unity.IO
{
public class MCResourcesConfig
{
	public MCResourcesConfig()
	{
		this.RootDirectory = string.Empty;
		this.DirectoryNames = new string[0];
		this.IsUseAssetBundle = false;
	}
	static public readonly string EXT_NAME = ".mcres";
	static public readonly string ERROR_FILE_NAME = "err" + EXT_NAME;
	protected static readonly string SAVE_FILE_NAME = "_MCResoucesConfig";
	protected static readonly string CURRENT_DIR_ASSETBUNDLE_NAME = "000";

	public string RootDirectory {
		get ;
		set;
	}

	public bool IsUseAssetBundle {
		get;
		set;
	}

	public string[] DirectoryNames{
		get ;
		protected set;
	}

	public virtual void LoadSaveData()
	{
		TextAsset dataAsset = Resources.Load(SAVE_FILE_NAME) as TextAsset;
		ParseSaveString( dataAsset.text );
	}

	protected void ParseSaveString( string dataText )
	{
		// Expected layout is root, flag, then directory names; fewer than two fields throws
		// IndexOutOfRangeException, and the flag is true only for the exact lowercase text "true".
		string[] paramAry = dataText.Split(',');
		this.RootDirectory = paramAry[0];
		this.IsUseAssetBundle = paramAry[1].Equals("true");
		List<string> nameList = new List<string>();
		for(int i = 2; i < paramAry.Length; i++ ) {
			nameList.Add( paramAry[i] );
		}
		this.DirectoryNames = nameList.ToArray();
	}

	public string GetAssetBundleName( string dirPath )
	{
		if( dirPath.Length <= 0 ) {
			return CURRENT_DIR_ASSETBUNDLE_NAME + EXT_NAME;
		}

		StringBuilder strBuilder = new StringBuilder();
		string[] nameAry = dirPath.Split('/');
		// Each segment becomes its index in DirectoryNames, joined by hyphens: with names
		// ["img","ui"], "ui/img" gives "1-0.mcres", while an unknown segment returns the error
		// name at once.
		for( int i = 0; i < nameAry.Length; i++ ) {
			if( i > 0 ) {
				strBuilder.Append("-");
			}

			// 参考 http://msdn.microsoft.com/ja-jp/library/bw50676e.aspx
			// system.Array.FindIndexの使用
			int num = System.Array.FindIndex(this.DirectoryNames, (dir) => dir.Equals(nameAry[i]) );
			if (num < 0) {
				return ERROR_FILE_NAME;
			}
			strBuilder.Append( num.ToString() );
		}
		return strBuilder.ToString() + EXT_NAME;
	}
};
}; // end of namespace ElbeRix.Unity.IO
