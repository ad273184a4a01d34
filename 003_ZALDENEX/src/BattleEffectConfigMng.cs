using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The battle effect configuration: reads the effect configuration file that boot downloaded
/// beside the battle effect packs (effect_config.dat, UTF-8 text: a header line of column names,
/// then one effect a line, columns separated by tabs) and hands out each effect's settings.
/// </summary>
public class BattleEffectConfigMng : MonoBehaviour
{
	private const string FILENAME = "effect_config.dat";

	private Dictionary<int, EffectConfigInfo> m_Info = new Dictionary<int, EffectConfigInfo>();

	/// <summary>Called once the file is read.</summary>
	public Action DidLoadComplete;

	public bool IsLoaded { get; private set; }

	public void Init()
	{
		m_Info.Clear();
		string path = ClientDefine.BattleEffectDirectoryPath + "/" + FILENAME;
		if( ZALDENEX.IO.File.Exists( path ) )
		{
			Parse( Encoding.UTF8.GetString( ZALDENEX.IO.File.ReadAllBytes( path ) ) );
		}
		else
		{
			Debug.LogWarning( "[BattleEffectConfigMng] no effect configuration: " + path );
		}
		IsLoaded = true;
		if( DidLoadComplete != null )
		{
			DidLoadComplete();
		}
	}

	private void Parse( string text )
	{
		string[] lines = text.Replace( "\r", string.Empty ).Split( '\n' );
		if( lines.Length == 0 )
		{
			return;
		}
		string[] header = lines[0].Split( '\t' );
		for( int i = 1; i < lines.Length; i++ )
		{
			if( lines[i].Length == 0 )
			{
				continue;
			}
			string[] cells = lines[i].Split( '\t' );
			Dictionary<string, string> row = new Dictionary<string, string>();
			for( int c = 0; c < header.Length && c < cells.Length; c++ )
			{
				row[header[c]] = cells[c];
			}
			EffectConfigInfo info = new EffectConfigInfo( row );
			m_Info[info.EffectId] = info;
		}
	}

	/// <summary>
	/// The settings of an effect (a copy of its own), or null when the file has no such effect.
	/// </summary>
	public EffectConfigInfo GetInfo( int effectId )
	{
		EffectConfigInfo info;
		return m_Info.TryGetValue( effectId, out info ) ? info.Clone() : null;
	}

	public void Dispose()
	{
		m_Info.Clear();
		DidLoadComplete = null;
		IsLoaded = false;
	}
}
