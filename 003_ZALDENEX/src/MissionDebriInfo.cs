/// <summary>
/// Rubble (debris) blocking a corridor: its material, taken from the floor's event parameter, sets
/// how many hits break it.
/// </summary>
public class MissionDebriInfo
{
	/// <summary>Material of the rubble (also the index of its effect object).</summary>
	public enum EFace
	{
		eStone,
		eWood,
		eIron,
	}

	/// <summary>Hits needed to break each material, in EFace order.</summary>
	private static readonly int[] BREAK_DAMAGE = { 10, 15, 20 };

	public EFace Face { get; private set; }

	public int Damage { get; private set; }

	/// <summary>The floor really holds rubble of a known material.</summary>
	public bool isValid { get; private set; }

	public bool isBroken
	{
		get { return isValid && Damage >= BREAK_DAMAGE[(int)Face]; }
	}

	public MissionDebriInfo( MissionFloorArea floor )
	{
		int face = floor.NormalEvent_Param;
		isValid = floor.Type == MissionFloorArea.EType.eNormalEvent
			&& floor.NormalEvent_Type == MissionFloorArea.ENormalEventType.eRubble
			&& System.Enum.IsDefined( typeof(EFace), face );
		Face	= isValid ? (EFace)face : EFace.eStone;
		Damage	= 0;
	}

	public void AddDamage( int damage )
	{
		Damage += damage;
	}
}
