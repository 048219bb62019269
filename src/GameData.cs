/*
 * Two plain [Serializable] classes with public fields for saved game state. GameData holds the
 * selected level, high score, setting selections, and per-level lock flags and trophy values for
 * sixteen levels. GameDataPart2 holds flags for whether settings and instructions were opened,
 * plus further bool and int fields.
 */
using UnityEngine;
using System;


[Serializable]
internal class GameData
{
	public int	selectedLevelNumber;
	/// <summary>
	/// Stored as long, so scores past the int range fit.
	/// </summary>
	public long highScore;

	/// <summary>
	/// These settings are kept as plain ints; their meaning depends on whichever code reads them.
	/// </summary>
	public int currentLanguageSelection;
	public int currentRiderGender;
	public int currentMusicSetting;
	public int currentDetailLevel;

	// suffix is the Level #
	public bool levelLocked_01;
	public bool levelLocked_02;
	public bool levelLocked_03;
	public bool levelLocked_04;
	public bool levelLocked_05;
	public bool levelLocked_06;
	public bool levelLocked_07;
	public bool levelLocked_08;
	public bool levelLocked_09;
	public bool levelLocked_10;
	public bool levelLocked_11;
	public bool levelLocked_12;
	public bool levelLocked_13;
	public bool levelLocked_14;
	public bool levelLocked_15;
	public bool levelLocked_16;
	
	/// <summary>
	/// One int per level, numbered 01 to 16 like the lock flags above.
	/// </summary>
	public int trophyGained_01;
	public int trophyGained_02;
	public int trophyGained_03;
	public int trophyGained_04;
	public int trophyGained_05;
	public int trophyGained_06;
	public int trophyGained_07;
	public int trophyGained_08;
	public int trophyGained_09;
	public int trophyGained_10;
	public int trophyGained_11;
	public int trophyGained_12;
	public int trophyGained_13;
	public int trophyGained_14;
	public int trophyGained_15;
	public int trophyGained_16;
}

/// <summary>
/// Marked [Serializable] like GameData, so both classes can go through the same serializer.
/// </summary>
[Serializable]
internal class	GameDataPart2	// keep this seperate for backwards-compatibility
{
	
	/// <summary>
	/// Both flags default to false until code sets them.
	/// </summary>
	public bool	settingsAccessed;
	public bool	instructionsAccessed;
	public bool emptyBool2;
	public bool emptyBool3;
	public bool emptyBool4;
	public bool emptyBool5;
	public bool emptyBool6;
	public bool emptyBool7;
	public bool emptyBool8;
	public bool emptyBool9;
	public int emptyInt0;
	public int emptyInt1;
	public int emptyInt2;
	public int emptyInt3;
	public int emptyInt4;
	public int emptyInt5;
	public int emptyInt6;
	public int emptyInt7;
	public int emptyInt8;
	public int emptyInt9;
}
