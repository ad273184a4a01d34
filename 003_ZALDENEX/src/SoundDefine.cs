/// <summary>
/// Names of the game's sounds. Sound labels in effect and enemy data are parsed into SE by name,
/// so the member names are the sound file names.
/// </summary>
public static class SoundDefine
{
	/// <summary>
	/// Sound effects.
	/// </summary>
	public enum SE
	{
		SND1000_a,
		SND1000_b,
		SND1001,
		SND1002,
		SND1003,
		SND1004,
		SND1005,
		SND1006,
		SND1007,
		SND1009,
		SND1010,
		SND1011,
		SND1012,
		SND1013,
		SND1014,
		SND1015,
		SND1017,
		SND1018,
		SND1019,
		SND1020,
		SND1022,
		SND1023,
		SND1024,
		SND1025,
		SND1026,
		SND1027,
		SND2000,
		SND2001,
		SND2002,
		SND2003,
		SND2004,
		SND2005,
		SND2007,
		SND2008,
		SND2009,
		SND2010,
		SND2011,
		SND2012,
		SND2013,
		SND2014,
		SND2016,
		SND2018,
		SND2019,
		SND2020,
		SND2022,
		SND2024,
		SND2026,
		SND2027,
		SND2028,
		SND2029,
		SND2031,
		SND2032,
		SND2033,
		SND2034,
		SND3000,
		SND3001,
		SND3002,
		SND3003,
		SND3004,
		SND3005,
		SND3006,
		SND3007,
		SND3008,
		SND3010,
		SND3011,
		SND3012,
		SND3013,
		SND3014,
		SND3015,
		SND3016,
		SND3017,
		SND3018,
		SND3019,
		SND3020,
		SND3021,
		SND3026,
		SND3027,
		SND3028,
		SND3103,
		SND4002,
		SND4003,
		SND4004,
		SND4005,
		SND5000,
		SND5001,
		SND5002,
		SND5003,
		SND5004,
		SND5005,
		SND5006,
		SND5007,
	}

	/// <summary>
	/// Background music, one a scene type.
	/// </summary>
	public enum BGM
	{
		City,
		Dungeon,
		Hunt,
		Colosseum,
		MultiPlay,
	}

	/// <summary>
	/// Short pieces of music played over the BGM.
	/// </summary>
	public enum JINGLE
	{
		SND0002,
		SND0003,
		SND0004,
		SND0005,
		SND0007,
		SND0008,
	}
}
