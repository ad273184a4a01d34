/*
 * Kinds of download data, such as network commands, asset bundles, image and JSON files.
 */
using UnityEngine;
using System.Net.Sockets;


namespace ElbeRix.Unity.Net
{
	public enum MCDownloadDataType
	{
		NetCommand,
		Binary,
		AssetBundle,
		ImgFile,
		JsonFile,
		RAW,
		Data,
		INFO,
		Info,
		BINARY,
		REQUEST,
		ItemIconPack,
		AttributeVersionList,
		Other,
	}
}
