using UnityEngine;

/// <summary>
/// Fixed placement of one building of the home map: the dungeon icon ID that mission quests name
/// (Mission_DumgeonID), the kind of building (index into SceneHome.BUILDING) and its map position.
/// </summary>
public class QuestBuildingData
{
	public int ID { get; private set; }

	public QuestDefine.EBuilding Type { get; private set; }

	public Vector2 Pos { get; private set; }

	public QuestBuildingData( int id, QuestDefine.EBuilding type, Vector2 pos )
	{
		ID		= id;
		Type	= type;
		Pos		= pos;
	}
}
