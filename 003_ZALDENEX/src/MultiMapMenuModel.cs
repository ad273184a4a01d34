/*
 * Keeps the menu's state, a View or Edit mode and a running object number, and reads and writes
 * whole maps. FileSave packs the squares, copies of the shelter records and the grid size last
 * given to UpdateMapGrid into an MHMapInfo and writes it with MsgPackFileRW. FileLoad reads a map
 * back and logs its contents.
 */
using System;
using UnityEngine;

public class MultiMapMenuModel
{
	public enum EMode
	{
		View,
		Edit,
		
		Max
	}
	
	public EMode Mode  { get; private set; }
	
	public int   Index { get; private set; }
	
	/// <summary>
	/// Grid size written by FileSave. Both values stay 0 until UpdateMapGrid is called.
	/// </summary>
	private int _HorizontalGridCount;
	private int _VerticalGridCount;

	public MultiMapMenuModel()
	{
		this.Mode = EMode.View;
		this.Index = 0;
	}
	
	public void Dispose()
	{
		// Only the object counter is reset. The mode stays as it was.
		this.Index = 0;
	}
	
	public void ChangeMode()
	{
		// Max is never kept, so the sequence is View, then Edit, then back to View.
		this.Mode++;
		if (this.Mode == EMode.Max) this.Mode = EMode.View;
	}
	
	public void AddIndex()
	{
		this.Index++;
	}

	public void UpdateMapGrid(int horizontalGridCount, int verticalGridCount)
	{
		this._HorizontalGridCount = horizontalGridCount;
		this._VerticalGridCount   = verticalGridCount;
	}
	
	public void FileSave(string filePath, MHMapInfo.MHEventSquaresInfo[] squareInfo, MultiMapShelterInfo[] mapShelterInfoList)
	{
		// MultiMapShelterInfoから、shelterのみを持つ配列を生成
		MHMapInfo.MHShelterInfo[] shelterInfoList = new MHMapInfo.MHShelterInfo[mapShelterInfoList.Length];
		for (int i = 0; i < shelterInfoList.Length; i++)
		{
			// クラスなのでコピー参照になるから方引き抜いて使う
			var shelterInfo = mapShelterInfoList[i].GetShelterInfo();
			shelterInfoList[i] = new MHMapInfo.MHShelterInfo(shelterInfo.Index,
															 shelterInfo.ObjectIndex,
															 shelterInfo.IsShelterRide,
															 shelterInfo.IsShelterPop,
															 shelterInfo.Position,
															 shelterInfo.Angles,
															 shelterInfo.Scale,
															 shelterInfo.Height);
		}

		// The grid counts come from the last UpdateMapGrid call, not from the squares.
		MHMapInfo mapInfo = new MHMapInfo(squareInfo, shelterInfoList, this._HorizontalGridCount, this._VerticalGridCount);
		MsgPackFileRW.WriteFile(mapInfo, filePath);
	}
	
	public MHMapInfo FileLoad(string filePath)
	{
		MHMapInfo renewal = null;
		bool result = MsgPackFileRW.ReadFile(filePath, ref renewal);
		
		// A failed read returns null, and the dump runs only when the read succeeds.
		if (!result)
			return null;
		
		Dump(renewal);
			
		return renewal;
	}
	
	private void Dump(MHMapInfo info)
	{
		// Writes the grid size and the fields of every square to one warning log. The silhouette
		// list is skipped for squares where it is null.
		string txt = "Dump Log :\n";
		txt += "HorizontalGridCount : " + info.HorizontalGridCount + "\n";
		txt += "VerticalGridCount   : " + info.VerticalGridCount + "\n";
		
		for (int i = 0; i < info.SquaresInfo.Count; i++)
		{
			txt += "info.SquaresInfo[" + i +"].PopIndex : " + info.SquaresInfo[i].PopIndex + "\n";
			txt += "info.SquaresInfo[" + i +"].PosIndexX : " + info.SquaresInfo[i].PosIndexX + "\n";
			txt += "info.SquaresInfo[" + i +"].PosIndexY : " + info.SquaresInfo[i].PosIndexY + "\n";
			txt += "info.SquaresInfo[" + i +"].Height : " + info.SquaresInfo[i].Height + "\n";
			txt += "info.SquaresInfo[" + i +"].IsUpland : " + info.SquaresInfo[i].IsUpland + "\n";
			txt += "info.SquaresInfo[" + i +"].IsPop : " + info.SquaresInfo[i].IsPop + "\n";
			txt += "info.SquaresInfo[" + i +"].IsBanMove : " + info.SquaresInfo[i].IsBanMove + "\n";
			txt += "info.SquaresInfo[" + i +"].IsArrive : " + info.SquaresInfo[i].IsArrive + "\n";
			txt += "info.SquaresInfo[" + i +"].IsBanMove : " + info.SquaresInfo[i].IsBanMove + "\n";
			if (info.SquaresInfo[i].PopSilhouetteList != null)
			{
				txt += "info.SquaresInfo[" + i +"].PopSilhouetteList[";
				for (int j = 0; j < info.SquaresInfo[i].PopSilhouetteList.Length; j++)
				{
					txt += info.SquaresInfo[i].PopSilhouetteList[j] + ", ";
				}
				txt += "]\n";
			}
		}
		
		Debug.LogWarning(txt);
	}
}
