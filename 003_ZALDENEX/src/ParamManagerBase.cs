/*
 * Sets up loading of parameter files: the constructor makes sure the parameter directory exists,
 * then builds one ParamFile per ParamName value and routes each file's LoadComplete to the
 * subclass's DidLoadComplete. GetParam<T> finds the name whose resolved type equals T and returns
 * that file's data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZALDENEX.Net;

public abstract class ParamManagerBase : IDownloadingAssets
{
	public abstract void ClearLoaclCacheAll();
	public abstract void ClearLocalCache(VersionType type);
	public abstract void CheckDownloadingNum(DownloadingProgessData progressData);
	public abstract void BootLoad(DownloadingProgessData progressData, Action<bool> loadComplete);
	
	protected DownloadingProgessData m_progressData;
	protected int m_loadEndCount;
	protected volatile Action<bool> m_didLoadComplete;
	protected abstract void DidLoadComplete(ParamFile loader);
	protected readonly Dictionary<ParamName, ParamFile> m_loaderTable = new Dictionary<ParamName, ParamFile>();
	protected readonly Dictionary<ParamName, Type> m_typeTable = new Dictionary<ParamName, Type>();
	protected static readonly string PARAM_NAMESPACE = "ZALDENEX.Net.";

	public ParamManagerBase()
	{
		if(!ZALDENEX.IO.Directory.Exists(ClientDefine.ParameterDirectoryPath))
		{
			ZALDENEX.IO.Directory.CreateDirectory(ClientDefine.ParameterDirectoryPath);
		}

		foreach(ParamName paramName in Enum.GetValues(typeof(ParamName)))
		{
			// The type name is the namespace prefix plus the enum member name. Type.GetType
			// returns null when no such type is found, so that name is stored with a null type and
			// GetParam never matches it.
			var type = Type.GetType((PARAM_NAMESPACE + paramName.ToString()));// マスタファイル名はアセットバンドル名と合わせてください。
			m_loaderTable[paramName] = new ParamFile(paramName, type);
			m_loaderTable[paramName].LoadComplete += DidLoadComplete;
			m_typeTable[paramName] = type;
		}
	}

	public T GetParam<T>() where T : IMsgPack
	{
		var type = typeof(T);

		// This is a linear scan, so the first name mapped to T wins.
		foreach(var paramName in m_typeTable.Keys)
		{
			if(type == m_typeTable[paramName])
			{
				return m_loaderTable[paramName].GetData<T>();
			}
		}

		// Reached when no name maps to T.
		return default(T);
	}

	public void DownloadVersionList( ZALDENEX.PackDataVersionListDB versionDB, System.Action<bool> didEnd )
	{
		didEnd( false );
	}
}
