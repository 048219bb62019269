/*
 * Holds hand-placed data for each level as static tables and serves it through lookup methods
 * keyed by a level index. Per-level scalars such as prefab path, ground line, sky fade bounds and
 * sine period sit in plain arrays. Collectables, arcs and creatures are flat int arrays that are
 * read in fixed-size rows using a stride plus a column offset. Each row getter first runs its
 * matching exists check, which counts the rows in the clamped level's table, and returns 0 or
 * false for an index outside that range. CalcArcStage turns an arc row's timer band and shift,
 * plus elapsed seconds, into one of four cycle stages.
 */
using UnityEngine;

/// <summary>
/// Has only static members and static field initialisers, which run in textual order. That order
/// matters because the collectable tables read the VERTICAL_ and HORIZ_ constants declared above
/// them, and the three jagged map arrays read the LEVEL_nn tables declared above them.
/// </summary>
public class LevelSpecifics
{
	// ---------------------------------------------------------------
	//  ** LEVELS **

	public static string[]		LEVEL_PREFAB_NAMES = { "Prefabs/Levels/LevelMap00",
														"Prefabs/Levels/LevelMap09",
														"Prefabs/Levels/LevelMap10",
														"Prefabs/Levels/LevelMap01",
														"Prefabs/Levels/LevelMap02",
														"Prefabs/Levels/LevelMap03",
														"Prefabs/Levels/LevelMap04",
														"Prefabs/Levels/LevelMap06",
														"Prefabs/Levels/LevelMap07",
														"Prefabs/Levels/LevelMap08",
														"Prefabs/Levels/LevelMap05",
														"Prefabs/Levels/LevelMap11",
														"Prefabs/Levels/LevelMap12",
														"Prefabs/Levels/LevelMap13",
														"Prefabs/Levels/LevelMap14",
														"Prefabs/Levels/LevelMap15",
														"Prefabs/Levels/LevelMap16"
													  };

	/// <summary>
	/// One value per level index, in the same play order as LEVEL_PREFAB_NAMES. The values are
	/// whole numbers stored as floats; for example, index 0 gives 12 and index 16 gives 117. The
	/// array is read by getMapTopGroundLine and is one of the lengths checked in
	/// validateLevelNumber.
	/// </summary>
	public static float[]		MAP_TOP_GROUND_LINE = { 12, 17, 37, 12, 17, 27,
														42, 27, 52, 47, 32, 67,
														62, 52, 52, 82, 117
										  			  };

	/// <summary>
	/// Entries pair by index with MAP_FADE_HIGH_PROPORTION, and each low value shown is smaller
	/// than its high partner. For example, index 0 holds 1.5 against 2, and index 11 holds 0.4
	/// against 0.55.
	/// </summary>
	public static float[]		MAP_FADE_LOW_PROPORTION = { 1.5f, 1.5f, 0.6f, 1.5f, 1.5f, 0.75f,
															0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.4f, 
															0.6f, 0.6f, 0.7f, 0.75f, 0.6f
														  };
					
	/// <summary>
	/// Upper partner of MAP_FADE_LOW_PROPORTION. Values above 1 appear only at indices 0, 1, 3 and
	/// 4, where the low table holds 1.5 and this one holds 2. Every other index stays below 1.
	/// </summary>
	public static float[]		MAP_FADE_HIGH_PROPORTION = { 2f, 2f, 0.75f, 2f, 2f, 0.85f,
															 0.75f, 0.75f, 0.75f, 0.75f, 0.75f, 0.55f,
															 0.75f, 0.75f, 0.85f, 0.9f, 0.75f
														   };

	/// <summary>
	/// Clamps rather than rejects, so a bad level number loads an end map instead of throwing. For
	/// example, -3 becomes 0 and returns the LevelMap00 path, while 20 becomes 16 and returns the
	/// LevelMap16 path. The clamp uses this array's own length, not validateLevelNumber.
	/// </summary>
	public static string getMapPrefabName(int pLevel)
	{
		if(pLevel < 0)
		{
			pLevel = 0;
		}

		if(pLevel >= LEVEL_PREFAB_NAMES.Length)
		{
			pLevel = LEVEL_PREFAB_NAMES.Length-1;
		}
		return LEVEL_PREFAB_NAMES[pLevel];
	}

	/// <summary>
	/// Clamps against MAP_TOP_GROUND_LINE's own length, in the same way as getMapPrefabName. So -1
	/// returns 12 and 40 returns 117.
	/// </summary>
	public static float getMapTopGroundLine(int pLevel)
	{
		if(pLevel < 0)
		{
			pLevel = 0;
		}

		if(pLevel >= MAP_TOP_GROUND_LINE.Length)
		{
			pLevel = MAP_TOP_GROUND_LINE.Length - 1;
		}
		return MAP_TOP_GROUND_LINE[pLevel];
	}

	/// <summary>
	/// Uses the same two-sided clamp as the other scalar getters. Index 2 gives 0.6, and index 99
	/// clamps to 16 and also gives 0.6.
	/// </summary>
	public static float getMapProportionWhereSkyFadesOff_Low(int pLevel)
	{
		if(pLevel < 0)
		{
			pLevel = 0;
		}

		if(pLevel >= MAP_FADE_LOW_PROPORTION.Length)
		{
			pLevel = MAP_FADE_LOW_PROPORTION.Length - 1;
		}
		return MAP_FADE_LOW_PROPORTION[pLevel];
	}

	/// <summary>
	/// Reads the high fade bound, so together with the low getter it yields a matched pair for one
	/// level. For example, index 5 yields 0.75 low and 0.85 high, and index 11 yields 0.4 and 0.55.
	/// </summary>
	public static float getMapProportionWhereSkyFadesOff_High(int pLevel)
	{
		if(pLevel < 0)
		{
			pLevel = 0;
		}

		if(pLevel >= MAP_FADE_HIGH_PROPORTION.Length)
		{
			pLevel = MAP_FADE_HIGH_PROPORTION.Length - 1;
		}
		return MAP_FADE_HIGH_PROPORTION[pLevel];
	}

	/// <summary>
	/// Clamps a level number so it indexes every item table this class reads through it. The lower
	/// bound is applied first, and each upper check can only lower the value, so the result fits
	/// the shortest of the five arrays checked. All five hold 17 entries, so -5 gives 0 and 30
	/// gives 16. The getCollectableMapForLevel, getCollectableSinPeriodForLevel, getArcMapForLevel
	/// and getCreatureMapForLevel methods call this before indexing.
	/// </summary>
	public static int validateLevelNumber(int pLevel)
	{
		if(pLevel < 0)
		{
			pLevel = 0;
		}

		// Because each check only lowers pLevel, a table shorter than the others would cap the
		// level for every lookup routed through here, not only for that table. The order of the
		// upper checks does not change the result.
		if(pLevel >= COLLECTABLE_MAPS.Length)
		{
			pLevel = COLLECTABLE_MAPS.Length - 1;
		}

		if(pLevel >= SIN_PERIOD.Length)
		{
			pLevel = SIN_PERIOD.Length - 1;
		}

		if(pLevel >= MAP_TOP_GROUND_LINE.Length)
		{
			pLevel = MAP_TOP_GROUND_LINE.Length - 1;
		}

		if(pLevel >= ARC_MAPS.Length)
		{
			pLevel = ARC_MAPS.Length - 1;
		}

		if(pLevel >= CREATURE_MAPS.Length)
		{
			pLevel = CREATURE_MAPS.Length - 1;
		}
		return pLevel;
	}





	// ---------------------------------------------------------------
	//  ** COLLECTABLES **


	public static int			VERTICAL_NONE = 0;
	/// <summary>
	/// Single-bit vertical movement flags stored in the low four bits of a collectable row's fourth
	/// column. Since they are distinct bits they could be OR'ed together, but every row shown uses
	/// at most one of them: VERTICAL_NONE, VERTICAL_UP_HALF or VERTICAL_SIN.
	/// </summary>
	public static int			VERTICAL_UP_HALF = 0x01;
	public static int			VERTICAL_SIN = 0x02;
	public static int			VERTICAL_UNDEFINED_3 = 0x04;
	public static int			VERTICAL_UNDEFINED_4 = 0x08;
	/// <summary>
	/// Covers all four vertical bits. A stored 0x11 (VERTICAL_UP_HALF | HORIZ_RT_HALF) masks to
	/// 0x01, and 0x12 would mask to 0x02.
	/// </summary>
	public static int			VERTICAL_MASK = 0x0F;

	/// <summary>
	/// Horizontal flags occupy the upper four bits, so they can share one int with a vertical flag.
	/// HORIZ_RT_HALF is the only horizontal flag used in the tables, and it is always OR'ed with a
	/// vertical value.
	/// </summary>
	public static int			HORIZONTAL_NONE = 0;
	public static int			HORIZ_RT_HALF = 0x10;
	public static int			HORIZ_RT_QUARTER = 0x20;
	public static int			HORIZ_UNDEFINED_64 = 0x40;
	public static int			HORIZ_UNDEFINED_128 = 0x80;
	/// <summary>
	/// Keeps the high four bits in place without shifting them, so a HORIZ_RT_HALF row reads back
	/// as 0x10, not 1. Compare the horizontal getter's result against the HORIZ_ constants.
	/// </summary>
	public static int			HORIZONTAL_MASK = 0xF0;

	/// <summary>
	/// Each row of four ints is x, y, item type and effect flags, matching COLLECTABLE_MAP_IDX_XP,
	/// _YP, _ITEM and COLLECTABLE_MAP_OFFSET_EFFECT. A row with a missing or extra value shifts
	/// every later row, so each table's length must stay a multiple of COLLECTABLE_MAP_STRIDE. This
	/// table has 12 rows and is level index 0.
	/// </summary>
	private static int[] 		LEVEL_00_COLLECTABLES = {	-4,  -1,	14,		VERTICAL_SIN,
															 5,  -1,	 2,		VERTICAL_SIN,
															11,  -1,	18,		VERTICAL_SIN,
															-2,   4,	19,		VERTICAL_NONE | HORIZ_RT_HALF,
															 8,   4,	19,		VERTICAL_NONE,
															10,   7,	32,		VERTICAL_UP_HALF,
															 4,   8,	34,		VERTICAL_UP_HALF,
															-6,   9,	36,		VERTICAL_NONE,
															-1,   9,	30,		VERTICAL_NONE,
															 8,   9,	28,		VERTICAL_SIN,
															 6,  13,	38,		VERTICAL_NONE,
															-6,  14,	12,		VERTICAL_SIN
														};
	/// <summary>
	/// Used as level index 3 in COLLECTABLE_MAPS, after the LEVEL_09 and LEVEL_10 tables. A row's
	/// position within a table is the item index passed to the getters, so inserting a row
	/// renumbers every row after it.
	/// </summary>
	private static int[] 		LEVEL_01_COLLECTABLES = {	-4,  -1,	30,		VERTICAL_SIN,
															 5,  -1,	 0,		VERTICAL_SIN,
															10,  -1,	18,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															-8,   3,	14,		VERTICAL_UP_HALF,
															 3,   3,	 1,		VERTICAL_UP_HALF,
															-2,   4,	19,		VERTICAL_NONE | HORIZ_RT_HALF,
															 8,   4,	27,		VERTICAL_NONE,
															-7,   7,	20,		VERTICAL_UP_HALF,
															-2,   8,	 5,		VERTICAL_UP_HALF,
															-5,   9,	32,		VERTICAL_NONE,
															 1,   9,	30,		VERTICAL_NONE | HORIZ_RT_HALF,
															 9,   9,	28,		VERTICAL_NONE,
															 6,  13,	38,		VERTICAL_NONE,
															-6,  14,	 9,		VERTICAL_SIN
														};
	/// <summary>
	/// Level index 4. Its last row has item type 38, so its stored x of 6 is replaced by the level
	/// end X whenever a Frame instance exists.
	/// </summary>
	private static int[] 		LEVEL_02_COLLECTABLES = {    5,  -2,	 6,		VERTICAL_UP_HALF,
															 8,  -2,	28,		VERTICAL_UP_HALF,
															-8,  -1,	28,		VERTICAL_SIN,
															 2,  -1,	18,		VERTICAL_SIN,
															 6,   3,	19,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															-7,   4,	28,		VERTICAL_SIN,
															 0,   4,	11,		VERTICAL_SIN,
															-6,   7,	32,		VERTICAL_UP_HALF,
															-2,   8,	27,		VERTICAL_NONE,
															7,   8,	27,		VERTICAL_NONE,
															 5,  11,	20,		VERTICAL_UP_HALF,
															 0,  14,	 2,		VERTICAL_SIN,
															-10,  19,	32,		VERTICAL_SIN,
															-6,  19,	30,		VERTICAL_SIN,
															-2,  19,	31,		VERTICAL_SIN,
															 2,  19,	16,		VERTICAL_SIN,
															 6,  18,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 5. Several rows share a y value, for example five rows at y 9; each is a
	/// separate item with its own index.
	/// </summary>
	private static int[] 		LEVEL_03_COLLECTABLES = {	-6,  -1,	 2,		VERTICAL_SIN,
															 0,  -1,	 7,		VERTICAL_SIN,
															 6,  -1,	34,		VERTICAL_SIN,
															-4,   3,	27,		VERTICAL_UP_HALF,
															-8,   4,	36,		VERTICAL_NONE,
															 0,   4,	34,		VERTICAL_SIN,
															 8,   4,	33,		VERTICAL_SIN,
															 4,   5,	30,		VERTICAL_NONE,
															-8,   9,	12,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															-4,   9,	33,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 0,   9,	18,		VERTICAL_SIN,
															 3,   9,	33,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 6,   9,	13,		VERTICAL_SIN,
															-7,  14,	34,		VERTICAL_SIN,
															 0,  14,	11,		VERTICAL_UP_HALF,
															 5,  14,	34,		VERTICAL_SIN,
															-6,  18,	27,		VERTICAL_NONE,
															 7,  18,	27,		VERTICAL_NONE,
															 0,  19,	14,		VERTICAL_SIN,
															-7,  24,	34,		VERTICAL_SIN,
															-4,  24,	18,		VERTICAL_SIN,
															 8,  24,	34,		VERTICAL_SIN,
															11,  24,	18,		VERTICAL_NONE,
															 6,  28,	38,		VERTICAL_NONE,
															-10,  29,	30,		VERTICAL_NONE,
															-5,  29,	31,		VERTICAL_NONE,
															 0,  30,	 7,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 6. Rows with both VERTICAL_UP_HALF and HORIZ_RT_HALF store 0x11, and that single
	/// value feeds both offset getters.
	/// </summary>
	private static int[] 		LEVEL_04_COLLECTABLES = {	 0,  -1,	 2,		VERTICAL_SIN,
															-8,   1,	15,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 7,   3,	 7,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 0,   4,	31,		VERTICAL_SIN,
															-7,   9,	34,		VERTICAL_SIN,
															-2,   9,	18,		VERTICAL_SIN,
															 3,   9,	30,		VERTICAL_SIN,
															 7,   9,	27,		VERTICAL_SIN,
															-6,  13,	29,		VERTICAL_NONE,
															 6,  13,	29,		VERTICAL_NONE,
															 0,  14,	16,		VERTICAL_SIN,
															-8,  19,	13,		VERTICAL_SIN,
															-4,  19,	11,		VERTICAL_SIN,
															 4,  19,	18,		VERTICAL_SIN,
															-11,  23,	36,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 2,  23,	37,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 7,  23,	14,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															-3,  30,	30,		VERTICAL_SIN,
															 3,  30,	16,		VERTICAL_NONE,
															-5,  35,	12,		VERTICAL_NONE | HORIZ_RT_HALF,
															 4,  36,	18,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															-5,  39,	33,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 1,  39,	30,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 6,  39,	32,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 6,  43,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 10 in play order, even though its name says 05.
	/// </summary>
	private static int[] 		LEVEL_05_COLLECTABLES = {	-7,  -1,	 2,		VERTICAL_SIN,
															 0,  -1,	16,		VERTICAL_SIN,
															 6,  -1,	15,		VERTICAL_SIN,
														   -10,   4,	 7,		VERTICAL_SIN,
														    10,   4,	11,		VERTICAL_SIN,
														    -8,   8,	28,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
														     8,   8,	28,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
														     0,   9,	13,		VERTICAL_SIN,
														    -4,  16,	18,		VERTICAL_UP_HALF,
														     4,  16,	18,		VERTICAL_UP_HALF,
														    -8,  19,	32,		VERTICAL_SIN,
														    10,  19,	32,		VERTICAL_SIN,
														   -10,  20,	16,		VERTICAL_NONE,
														     8,  20,	16,		VERTICAL_NONE,
														   -10,  24,	33,		VERTICAL_SIN,
														    -5,  24,	30,		VERTICAL_SIN,
														     0,  24,	18,		VERTICAL_UP_HALF,
														     5,  24,	31,		VERTICAL_SIN,
														    10,  24,	34,		VERTICAL_SIN,
														    -6,  29,	27,		VERTICAL_SIN,
														     6,  29,	27,		VERTICAL_SIN,
															 6,  33,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 7. The two HORIZ_RT_HALF rows at y 17 store 0x10, so the vertical getter returns
	/// 0 for them and the horizontal getter returns 0x10.
	/// </summary>
	private static int[] 		LEVEL_06_COLLECTABLES = {	-7,  -1,	 7,		VERTICAL_SIN,
															 0,  -1,	27,		VERTICAL_SIN,
															 7,  -1,	11,		VERTICAL_SIN,
															 0,   2,	18,		VERTICAL_NONE,
														    -5,   4,	30,		VERTICAL_NONE,
														     5,   4,	31,		VERTICAL_NONE,
														    10,   8,	16,		VERTICAL_NONE,
														   -10,   9,	14,		VERTICAL_SIN,
														    -3,   9,	34,		VERTICAL_SIN,
														     2,   9,	36,		VERTICAL_SIN | HORIZ_RT_HALF,
														   -10,  14,	28,		VERTICAL_SIN,
														    -3,  14,	34,		VERTICAL_SIN,
														     3,  14,	33,		VERTICAL_SIN,
														    10,  14,	14,		VERTICAL_SIN,
														    -7,  17,	 2,		VERTICAL_NONE | HORIZ_RT_HALF,
														     6,  17,	 0,		VERTICAL_NONE | HORIZ_RT_HALF,
														   -10,  19,	18,		VERTICAL_SIN,
														    10,  19,	18,		VERTICAL_SIN,
														    -5,  19,	30,		VERTICAL_SIN,
														     5,  19,	29,		VERTICAL_SIN,
														     0,  22,	15,		VERTICAL_NONE,
															 6,  28,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 8. Rows are not sorted by height: the row at y 17 follows two rows at y 20. Item
	/// indices therefore say nothing about vertical order.
	/// </summary>
	private static int[] 		LEVEL_07_COLLECTABLES = {	-5,  -1,	 3,		VERTICAL_SIN,
															 5,  -1,	13,		VERTICAL_SIN,
														   -10,   4,	 7,		VERTICAL_SIN,
															 0,   4,	14,		VERTICAL_SIN,
														    10,   4,	11,		VERTICAL_SIN,
														    -7,   9,	33,		VERTICAL_SIN,
														     0,   9,	31,		VERTICAL_SIN,
														     7,   9,	30,		VERTICAL_SIN,
														    -4,  10,	18,		VERTICAL_UP_HALF,
														     2,  14,	29,		VERTICAL_SIN,
														     8,  14,	28,		VERTICAL_SIN,
														    -5,  20,	29,		VERTICAL_NONE,
														     5,  20,	28,		VERTICAL_NONE,
														    -6,  17,	37,		VERTICAL_NONE | HORIZ_RT_HALF,
														     0,  19,	15,		VERTICAL_SIN,
														   -10,  22,	29,		VERTICAL_UP_HALF,
														    11,  22,	28,		VERTICAL_UP_HALF,
														     0,  24,	14,		VERTICAL_UP_HALF,
														    -5,  27,	29,		VERTICAL_UP_HALF,
														     5,  27,	28,		VERTICAL_UP_HALF,
														    -3,  28,	29,		VERTICAL_UP_HALF,
														     3,  28,	28,		VERTICAL_UP_HALF,
														     0,  29,	28,		VERTICAL_NONE,
														     7,  34,	18,		VERTICAL_SIN,
														    -5,  36,	 0,		VERTICAL_UP_HALF,
														     0,  39,	27,		VERTICAL_NONE,
														    -6,  41,	 2,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
														     6,  42,	18,		VERTICAL_NONE,
														    -7,  47,	33,		VERTICAL_UP_HALF,
														     5,  47,	29,		VERTICAL_UP_HALF,
														    -4,  48,	30,		VERTICAL_UP_HALF,
														     2,  48,	31,		VERTICAL_UP_HALF,
														    -1,  49,	28,		VERTICAL_NONE,
															 6,  53,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 9. It mixes VERTICAL_SIN with HORIZ_RT_HALF (stored as 0x12), which the masks
	/// split into 0x02 and 0x10.
	/// </summary>
	private static int[] 		LEVEL_08_COLLECTABLES = {	-8,  -1,	 2,		VERTICAL_SIN,
														     8,  -1,	14,		VERTICAL_SIN,
														    -4,   0,	16,		VERTICAL_NONE,
														     4,   0,	16,		VERTICAL_NONE,
															-9,   4,	 7,		VERTICAL_SIN,
															 0,   4,	11,		VERTICAL_SIN,
														     9,   4,	34,		VERTICAL_SIN,
														    -5,  11,	16,		VERTICAL_SIN | HORIZ_RT_HALF,
															 0,  11,	16,		VERTICAL_SIN,
															 4,  11,	16,		VERTICAL_SIN | HORIZ_RT_HALF,
															-5,  14,	36,		VERTICAL_SIN,
															 3,  17,	18,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															-10,  24,	27,		VERTICAL_SIN,
															-5,  24,	 0,		VERTICAL_SIN,
															 5,  24,	12,		VERTICAL_SIN,
															-7,  29,	27,		VERTICAL_NONE | HORIZ_RT_HALF,
															-3,  29,	27,		VERTICAL_NONE | HORIZ_RT_HALF,
															 5,  29,	14,		VERTICAL_SIN,
														    -5,  30,	27,		VERTICAL_NONE | HORIZ_RT_HALF,
															 0,  34,	 3,		VERTICAL_SIN,
															 7,  34,	30,		VERTICAL_SIN | HORIZ_RT_HALF,
															 9,  34,	33,		VERTICAL_SIN | HORIZ_RT_HALF,
															11,  34,	32,		VERTICAL_SIN | HORIZ_RT_HALF,
														    -4,  39,	36,		VERTICAL_SIN,
															 0,  39,	27,		VERTICAL_SIN,
															 2,  39,	27,		VERTICAL_SIN,
														     4,  39,	27,		VERTICAL_SIN,
														     6,  39,	18,		VERTICAL_SIN,
														    -4,  49,	18,		VERTICAL_SIN | HORIZ_RT_HALF,
															 6,  48,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 1 in play order, so it is the second table read by every collectable getter.
	/// </summary>
	private static int[] 	 	LEVEL_09_COLLECTABLES = {	-6,  -2,	28,		VERTICAL_NONE,
															 6,  -2,	18,		VERTICAL_NONE | HORIZ_RT_HALF,
															-3,  -1,	29,		VERTICAL_NONE,
															 0,  -1,	 2,		VERTICAL_SIN,
															 3,  -1,	30,		VERTICAL_NONE,
															-6,   4,	27,		VERTICAL_SIN,
															 0,   4,	14,		VERTICAL_SIN,
															 6,   4,	27,		VERTICAL_SIN,
															-10,   8,	30,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															-8,   9,	31,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															-6,   8,	33,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 0,   9,	 7,		VERTICAL_SIN,
															 6,   9,	18,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
														    -8,  14,	32,		VERTICAL_SIN,
															 0,  14,	36,		VERTICAL_SIN,
															 8,  14,	33,		VERTICAL_SIN,
															-8,  18,	18,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															-2,  18,	10,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 6,  18,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 2 in play order.
	/// </summary>
	private static int[]		LEVEL_10_COLLECTABLES = {	-6,  -1,	11,		VERTICAL_SIN,
															-3,  -1,	 7,		VERTICAL_SIN,
															 0,  -1,	18,		VERTICAL_SIN,
															 3,  -1,	 3,		VERTICAL_SIN,
															 6,  -1,	15,		VERTICAL_SIN,
														    -8,   4,	33,		VERTICAL_SIN,
															 0,   4,	28,		VERTICAL_SIN,
														     8,   4,	30,		VERTICAL_SIN,
														    -8,   8,	33,		VERTICAL_UP_HALF,
														     8,   8,	30,		VERTICAL_UP_HALF,
														    -4,   9,	28,		VERTICAL_UP_HALF,
															 4,   9,	28,		VERTICAL_UP_HALF,
															 0,  10,	30,		VERTICAL_NONE,
														    -7,  13,	31,		VERTICAL_NONE,
														     7,  13,	31,		VERTICAL_NONE,
														    -6,  18,	30,		VERTICAL_NONE,
														     6,  18,	28,		VERTICAL_NONE,
															 0,  19,	18,		VERTICAL_SIN,
														    -4,  24,	27,		VERTICAL_SIN,
															 0,  24,	28,		VERTICAL_SIN,
													         4,  24,	27,		VERTICAL_SIN,
														    -6,  27,	16,		VERTICAL_NONE,
														     7,  27,	16,		VERTICAL_NONE,
														    -6,  29,	 1,		VERTICAL_NONE,
														     7,  29,	14,		VERTICAL_NONE,
														    -6,  34,	10,		VERTICAL_SIN,
														    -2,  34,	 6,		VERTICAL_SIN,
														     3,  34,	18,		VERTICAL_SIN,
														     7,  34,	27,		VERTICAL_SIN,
															 6,  38,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// From here on the table name matches the level index, so this is index 11.
	/// </summary>
	private static int[]		LEVEL_11_COLLECTABLES = {	-6,  -1,	 2,		VERTICAL_SIN,
															-2,  -1,	 3,		VERTICAL_SIN,
															 2,  -1,	14,		VERTICAL_SIN,
															 6,  -1,	 7,		VERTICAL_SIN,
														    -5,   4,	11,		VERTICAL_SIN,
															 0,   4,	28,		VERTICAL_SIN,
															 5,   4,	13,		VERTICAL_SIN,
														    -4,   7,	16,		VERTICAL_NONE,
															 4,   7,	16,		VERTICAL_NONE,
														     8,   8,	14,		VERTICAL_NONE,
														    -8,   9,	12,		VERTICAL_SIN,
															 0,   9,	32,		VERTICAL_SIN,
														     0,  14,	27,		VERTICAL_SIN,
														    -7,  16,	27,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 6,  16,	16,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
														    -7,  18,	33,		VERTICAL_NONE | HORIZ_RT_HALF,
															 7,  18,	30,		VERTICAL_NONE | HORIZ_RT_HALF,
														    -3,  19,	32,		VERTICAL_UP_HALF,
															 3,  19,	28,		VERTICAL_UP_HALF,
														    -8,  24,	29,		VERTICAL_NONE,
														    -2,  24,	27,		VERTICAL_NONE,
														    -5,  25,	15,		VERTICAL_NONE,
														    -6,  28,	18,		VERTICAL_NONE | HORIZ_RT_HALF,
														    -4,  33,	28,		VERTICAL_UP_HALF,
															 1,  33,	28,		VERTICAL_UP_HALF,
														    -2,  34,	28,		VERTICAL_NONE | HORIZ_RT_HALF,
														     2,  39,	37,		VERTICAL_SIN,
														    -10,  43,	30,		VERTICAL_UP_HALF,
														     10,  43,	32,		VERTICAL_UP_HALF,
														    -5,  44,	31,		VERTICAL_UP_HALF,
														     5,  44,	28,		VERTICAL_NONE,
														     0,  44,	27,		VERTICAL_UP_HALF,
														    -6,  49,	 6,		VERTICAL_SIN,
														     0,  49,	27,		VERTICAL_UP_HALF,
														     6,  49,	10,		VERTICAL_SIN,
														     0,  54,	27,		VERTICAL_NONE,
															 3,  54,	27,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															 7,  54,	27,		VERTICAL_NONE,
															 0,  57,	18,		VERTICAL_NONE,
															 0,  62,	18,		VERTICAL_NONE,
															 6,  68,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 12. Some x values here reach -10, and like all positions they are whole numbers,
	/// which getCollectableItemMapX and getCollectableItemMapY return as floats.
	/// </summary>
	private static int[]		LEVEL_12_COLLECTABLES = {	-6,  -1,	 7,		VERTICAL_SIN,
														     7,  -1,	11,		VERTICAL_SIN | HORIZ_RT_HALF,
														    -5,   4,	14,		VERTICAL_SIN,
														    -1,   4,	31,		VERTICAL_SIN,
															 2,   4,	30,		VERTICAL_SIN,
															 5,   4,	29,		VERTICAL_SIN,
															 8,   4,	34,		VERTICAL_SIN,
															 6,   7,	15,		VERTICAL_NONE,
														    -4,   9,	 3,		VERTICAL_SIN,
														    -10,   9,	32,		VERTICAL_SIN,
															 6,   9,	30,		VERTICAL_NONE,
													        -10,  14,	34,		VERTICAL_SIN,
														     4,  14,	31,		VERTICAL_NONE | HORIZ_RT_HALF,
														     3,  17,	18,		VERTICAL_NONE,
												            -10,  19,	28,		VERTICAL_SIN,
														     3,  19,	29,		VERTICAL_NONE | HORIZ_RT_HALF,
														     1,  24,	28,		VERTICAL_NONE | HORIZ_RT_HALF,
														    -2,  29,	32,		VERTICAL_NONE,
														     0,  29,	35,		VERTICAL_UP_HALF,
														     2,  29,	34,		VERTICAL_NONE,
														    10,  29,	17,		VERTICAL_SIN,
														     6,  31,	18,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
															-7,  32,	16,		VERTICAL_NONE | HORIZ_RT_HALF,
														    -3,  34,	13,		VERTICAL_SIN,
														     3,  34,	 1,		VERTICAL_SIN,
															-2,  39,	 2,		VERTICAL_SIN,
														     2,  40,	18,		VERTICAL_SIN,
														    -5,  44,	36,		VERTICAL_SIN,
														     0,  44,	14,		VERTICAL_SIN,
														     5,  44,	 2,		VERTICAL_SIN,
														    -8,  48,	29,		VERTICAL_NONE,
														     8,  48,	29,		VERTICAL_NONE,
														    -4,  49,	27,		VERTICAL_NONE,
														     0,  49,	27,		VERTICAL_UP_HALF,
														     4,  49,	27,		VERTICAL_NONE,
														    -7,  54,	27,		VERTICAL_SIN,
														     7,  54,	27,		VERTICAL_SIN,
														    -1,  57,	37,		VERTICAL_NONE | HORIZ_RT_HALF,
														    -4,  58,	30,		VERTICAL_NONE | HORIZ_RT_HALF,
														    -2,  59,	28,		VERTICAL_NONE,
														     0,  59,	29,		VERTICAL_UP_HALF,
														     2,  59,	28,		VERTICAL_NONE,
														     3,  58,	30,		VERTICAL_NONE | HORIZ_RT_HALF,
														    -6,  64,	12,		VERTICAL_SIN,
														    -2,  64,	 0,		VERTICAL_SIN,
														     6,  63,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 13.
	/// </summary>
	private static int[]		LEVEL_13_COLLECTABLES = {	-6,  -1,	 3,		VERTICAL_SIN,
														    -2,  -1,	15,		VERTICAL_SIN,
														     2,  -1,	11,		VERTICAL_SIN,
														     6,  -1,	 7,		VERTICAL_SIN,
														    -8,   4,	29,		VERTICAL_SIN,
														     3,   7,	18,		VERTICAL_NONE,
														    -1,   8,	10,		VERTICAL_NONE,
														    -6,   9,	29,		VERTICAL_SIN,
														     2,  12,	18,		VERTICAL_NONE,
														    -2,  13,	 6,		VERTICAL_NONE,
														    -7,  14,	14,		VERTICAL_SIN,
														    -4,  14,	29,		VERTICAL_SIN,
														     5,  14,	 3,		VERTICAL_SIN,
														     1,  17,	18,		VERTICAL_NONE,
														    -8,  24,	36,		VERTICAL_SIN,
														    -4,  24,	15,		VERTICAL_NONE,
														     4,  24,	 7,		VERTICAL_NONE,
														    -1,  25,	27,		VERTICAL_NONE,
														     1,  25,	27,		VERTICAL_NONE,
														    -6,  27,	16,		VERTICAL_NONE | HORIZ_RT_HALF,
														     5,  27,	16,		VERTICAL_NONE | HORIZ_RT_HALF,
														    -9,  29,	36,		VERTICAL_SIN,
														     9,  29,	11,		VERTICAL_SIN,
														     0,  30,	27,		VERTICAL_SIN,
														     0,  33,	27,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
														     2,  34,	27,		VERTICAL_UP_HALF,
														     3,  35,	27,		VERTICAL_NONE | HORIZ_RT_HALF,
														     0,  42,	37,		VERTICAL_NONE | HORIZ_RT_HALF,
														    -8,  48,	28,		VERTICAL_UP_HALF,
														     8,  48,	35,		VERTICAL_UP_HALF,
														    -6,  49,	30,		VERTICAL_UP_HALF,
														     6,  49,	34,		VERTICAL_UP_HALF,
														    -2,  50,	33,		VERTICAL_NONE,
														     2,  50,	32,		VERTICAL_NONE,
														     6,  53,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 14.
	/// </summary>
	private static int[]		LEVEL_14_COLLECTABLES = {	 1,  -1,	 2,		VERTICAL_SIN,
														     1,   1,	18,		VERTICAL_UP_HALF,
														     1,   4,	14,		VERTICAL_SIN,
														     0,   6,	18,		VERTICAL_UP_HALF,
														     0,   9,	10,		VERTICAL_SIN,
														    -1,  11,	18,		VERTICAL_UP_HALF,
														    -1,  14,	 6,		VERTICAL_SIN,
														     2,  14,	27,		VERTICAL_SIN,
														     4,  14,	27,		VERTICAL_SIN,
														     6,  14,	27,		VERTICAL_SIN,
														    -4,  17,	16,		VERTICAL_NONE,
														     4,  17,	16,		VERTICAL_NONE,
														    -3,  19,	27,		VERTICAL_SIN,
														    -1,  19,	30,		VERTICAL_SIN,
														     0,  19,	32,		VERTICAL_SIN,
														     1,  19,	31,		VERTICAL_SIN,
														     3,  19,	27,		VERTICAL_SIN,
														    -5,  24,	13,		VERTICAL_SIN,
														     5,  24,	 0,		VERTICAL_SIN,
														    -8,  29,	33,		VERTICAL_SIN,
														    -4,  29,	30,		VERTICAL_SIN,
														     0,  29,	32,		VERTICAL_SIN,
														     4,  29,	31,		VERTICAL_SIN,
														     8,  29,	34,		VERTICAL_SIN,
														    -6,  39,	36,		VERTICAL_SIN,
														    -2,  39,	32,		VERTICAL_UP_HALF,
														     6,  39,	28,		VERTICAL_SIN,
														     2,  39,	34,		VERTICAL_UP_HALF,
														     0,  40,	27,		VERTICAL_SIN,
														    -7,  44,	36,		VERTICAL_SIN,
														    -3,  45,	32,		VERTICAL_NONE,
														     0,  45,	35,		VERTICAL_UP_HALF,
														     3,  45,	34,		VERTICAL_NONE,
														     6,  53,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 15. Its y values run up to 83, higher than any earlier table.
	/// </summary>
	private static int[]		LEVEL_15_COLLECTABLES = {	-6,  -1,	11,		VERTICAL_SIN,
														    -3,  -1,	 7,		VERTICAL_SIN,
														     3,  -1,	 3,		VERTICAL_SIN,
														     6,  -1,	15,		VERTICAL_SIN,
													        -4,   3,	29,		VERTICAL_NONE,
														     4,   3,	35,		VERTICAL_NONE,
													        -2,   4,	30,		VERTICAL_NONE,
														     0,   4,	28,		VERTICAL_UP_HALF,
														     2,   4,	31,		VERTICAL_NONE,
														     0,  20,	18,		VERTICAL_SIN,
														    -6,  24,	36,		VERTICAL_SIN,
														     0,  29,	37,		VERTICAL_SIN,
														    -9,  31,	12,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
														     8,  31,	 1,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
														     0,  34,	17,		VERTICAL_SIN | HORIZ_RT_HALF,
														    -8,  39,	29,		VERTICAL_SIN,
														    -4,  39,	30,		VERTICAL_SIN,
														     0,  39,	37,		VERTICAL_SIN,
														     4,  39,	31,		VERTICAL_SIN,
														     8,  39,	35,		VERTICAL_SIN,
														    -10,  43,	15,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
														     9,  43,	 3,		VERTICAL_UP_HALF | HORIZ_RT_HALF,
														     0,  44,	18,		VERTICAL_SIN,
														     0,  49,	37,		VERTICAL_SIN,
														    -8,  53,	32,		VERTICAL_NONE,
														     8,  53,	28,		VERTICAL_NONE,
														    -4,  54,	30,		VERTICAL_NONE,
														     0,  54,	34,		VERTICAL_UP_HALF,
															 4,  54,	31,		VERTICAL_NONE,
														    -7,  69,	36,		VERTICAL_SIN,
														     0,  69,	37,		VERTICAL_SIN,
															 7,  69,	27,		VERTICAL_SIN,
														    -4,  73,	27,		VERTICAL_UP_HALF,
														     4,  73,	31,		VERTICAL_UP_HALF,
														    -2,  74,	28,		VERTICAL_UP_HALF,
														     2,  74,	29,		VERTICAL_UP_HALF,
														    10,  74,	17,		VERTICAL_SIN,
														     0,  75,	30,		VERTICAL_NONE,
														    -5,  79,	36,		VERTICAL_SIN,
														     7,  79,	17,		VERTICAL_SIN,
														     6,  83,	38,		VERTICAL_NONE
														};
	/// <summary>
	/// Level index 16 and the largest table. Some rows repeat both x and y; for example, -4,84
	/// appears twice. Each repeat counts as a separate item with its own index in
	/// countTotalCollectableItemsInMap.
	/// </summary>
	private static int[]		LEVEL_16_COLLECTABLES = { -6,  -1,	10,		VERTICAL_SIN,
														 -3,  -1,	 6,		VERTICAL_SIN,
														  3,  -1,	 2,		VERTICAL_SIN,
														  6,  -1,	14,		VERTICAL_SIN,
														 -2,   4,	31,		VERTICAL_NONE,
														  0,   4,	34,		VERTICAL_UP_HALF,
														  2,   4,	30,		VERTICAL_NONE,
														-10,   9,	11,		VERTICAL_SIN,
														  7,   9,	15,		VERTICAL_SIN,
													     -3,   9,	27,		VERTICAL_NONE,
														  0,   9,	28,		VERTICAL_UP_HALF,
														  3,   9,	29,		VERTICAL_NONE,
														  2,  13,	32,		VERTICAL_NONE,
														  5,  14,	 7,		VERTICAL_NONE,
														  8,  14,	 3,		VERTICAL_UP_HALF,
														 -6,  17,	18,		VERTICAL_NONE,
														  0,  19,	17,		VERTICAL_SIN,
														  3,  19,	16,		VERTICAL_SIN,
														  6,  19,	29,		VERTICAL_NONE,
														  9,  19,	27,		VERTICAL_NONE,
														 -3,  22,	12,		VERTICAL_NONE,
														  2,  23,	30,		VERTICAL_NONE,
														  4,  24,	31,		VERTICAL_UP_HALF,
														  6,  25,	31,		VERTICAL_NONE,
														  8,  25,	17,		VERTICAL_NONE,
														-10,  29,	27,		VERTICAL_SIN,
														 -2,  29,	35,		VERTICAL_SIN,
														  0,  29,	33,		VERTICAL_SIN,
														  2,  29,	27,		VERTICAL_SIN,
														  8,  29,	 0,		VERTICAL_SIN,
														  0,  32,	37,		VERTICAL_NONE,
														 -5,  34,	 3,		VERTICAL_SIN,
														  5,  34,	17,		VERTICAL_SIN | HORIZ_RT_HALF,
														  7,  34,	15,		VERTICAL_SIN | HORIZ_RT_HALF,
														  9,  34,	29,		VERTICAL_SIN | HORIZ_RT_HALF,
														 11,  34,	34,		VERTICAL_SIN | HORIZ_RT_HALF,
														  6,  37,	16,		VERTICAL_SIN | HORIZ_RT_HALF,
														 -8,  39,	27,		VERTICAL_SIN,
														 -5,  39,	27,		VERTICAL_SIN,
														  0,  42,	18,		VERTICAL_UP_HALF,
														 -7,  49,	36,		VERTICAL_SIN,
														 -5,  49,	33,		VERTICAL_NONE,
														 -3,  49,	27,		VERTICAL_UP_HALF,
														  1,  50,	37,		VERTICAL_NONE | HORIZ_RT_HALF,
														-10,  54,	 1,		VERTICAL_SIN,
														 10,  54,	14,		VERTICAL_SIN,
														 -6,  57,	 2,		VERTICAL_UP_HALF,
													      8,  57,	15,		VERTICAL_UP_HALF,
														 -3,  59,	17,		VERTICAL_SIN,
														 -2,  62,	35,		VERTICAL_UP_HALF,
														 -4,  63,	27,		VERTICAL_NONE,
														 -8,  64,	27,		VERTICAL_UP_HALF,
														-10,  64,	27,		VERTICAL_UP_HALF,
														 -6,  64,	33,		VERTICAL_NONE,
														 -2,  68,	33,		VERTICAL_NONE,
														  2,  69,	28,		VERTICAL_NONE,
														  6,  69,	31,		VERTICAL_UP_HALF,
														 10,  69,	32,		VERTICAL_UP_HALF,
														 -5,  72,	27,		VERTICAL_NONE,
														  4,  72,	27,		VERTICAL_NONE,
														  0,  74,	37,		VERTICAL_SIN,
														 -6,  79,	36,		VERTICAL_SIN,
														 -2,  79,	27,		VERTICAL_NONE,
														  0,  79,	18,		VERTICAL_UP_HALF,
														  2,  79,	27,		VERTICAL_NONE,
														  7,  79,	17,		VERTICAL_SIN,
														 -8,  84,	28,		VERTICAL_SIN,
														 -4,  84,	28,		VERTICAL_SIN,
														  0,  84,	28,		VERTICAL_SIN,
														 -4,  84,	28,		VERTICAL_SIN,
														  8,  84,	28,		VERTICAL_SIN,
														  0,  89,	37,		VERTICAL_NONE,
														 -5,  92,	 1,		VERTICAL_NONE | HORIZ_RT_HALF,
														 -4,  94,	32,		VERTICAL_SIN,
														  0,  94,	30,		VERTICAL_SIN,
														 -4,  94,	34,		VERTICAL_SIN,
														 -5,  97,	 2,		VERTICAL_NONE | HORIZ_RT_HALF,
														  8,  97,	13,		VERTICAL_NONE | HORIZ_RT_HALF,
														-10, 104,	15,		VERTICAL_SIN,
														 -7, 104,	27,		VERTICAL_SIN,
														 -4, 104,	27,		VERTICAL_SIN,
														 -1, 104,	 3,		VERTICAL_SIN,
														 -8, 109,	35,		VERTICAL_SIN,
														 -4, 109,	33,		VERTICAL_SIN,
														  0, 109,	30,		VERTICAL_SIN,
														 -4, 109,	31,		VERTICAL_SIN,
														  8, 109,	32,		VERTICAL_SIN,
														 -8, 114,	35,		VERTICAL_SIN,
														 -2, 114,	36,		VERTICAL_SIN,
														  4, 114,	35,		VERTICAL_SIN,
														 -8, 119,	34,		VERTICAL_SIN,
														 -4, 119,	28,		VERTICAL_SIN,
														  0, 119,	27,		VERTICAL_SIN,
														  6, 118,	38,		VERTICAL_NONE
														};

	/// <summary>
	/// Jagged array indexed by level index in the same play order as LEVEL_PREFAB_NAMES. It is
	/// declared after the LEVEL_nn tables because static initialisers run top to bottom, and a
	/// reference to a table declared later would still be null at this point.
	/// </summary>
	private static int[][]		COLLECTABLE_MAPS = { LEVEL_00_COLLECTABLES,
													 LEVEL_09_COLLECTABLES,
													 LEVEL_10_COLLECTABLES,
													 LEVEL_01_COLLECTABLES,
													 LEVEL_02_COLLECTABLES,
													 LEVEL_03_COLLECTABLES,
													 LEVEL_04_COLLECTABLES,
													 LEVEL_06_COLLECTABLES,
													 LEVEL_07_COLLECTABLES,
													 LEVEL_08_COLLECTABLES,
													 LEVEL_05_COLLECTABLES,
													 LEVEL_11_COLLECTABLES,
													 LEVEL_12_COLLECTABLES,
													 LEVEL_13_COLLECTABLES,
													 LEVEL_14_COLLECTABLES,
													 LEVEL_15_COLLECTABLES,
													 LEVEL_16_COLLECTABLES };




	/// <summary>
	/// One period per level index, falling from 4 at index 0 to 2.75 at index 16 and never rising
	/// along the way. It is read through getCollectableSinPeriodForLevel and included in the
	/// validateLevelNumber length checks.
	/// </summary>
	private static float[] 		SIN_PERIOD = { 4f, 4f, 4f, 4f, 4f, 4f, 3.5f, 3.5f, 3.5f, 3.4f, 3.3f, 3.2f, 3.1f,
												3.0f, 3.0f, 3.0f, 2.75f };

	/// <summary>
	/// Number of ints per collectable row. countTotalCollectableItemsInMap divides a table's length
	/// by this, so a 48-int table holds 12 items.
	/// </summary>
	private static int			COLLECTABLE_MAP_STRIDE				= 4;

	/// <summary>
	/// Column offsets within one row, added to pItemIdx * COLLECTABLE_MAP_STRIDE by
	/// CollectableMapItemElementIndex.
	/// </summary>
	private static int			COLLECTABLE_MAP_IDX_XP				= 0;
	private static int			COLLECTABLE_MAP_IDX_YP				= 1;
	private static int			COLLECTABLE_MAP_IDX_ITEM			= 2;
	/// <summary>
	/// The fourth column packs both vertical and horizontal flags. The two offset getters split it
	/// using VERTICAL_MASK and HORIZONTAL_MASK.
	/// </summary>
	private static int			COLLECTABLE_MAP_OFFSET_EFFECT		= 3;

	/// <summary>
	/// The level goes through validateLevelNumber inside getCollectableMapForLevel. Integer
	/// division drops any trailing partial row, so a 50-int table would still report 12 items and
	/// its last two values would never be read.
	/// </summary>
	public static int		    countTotalCollectableItemsInMap(int pLevelNumber)
	{
		return getCollectableMapForLevel(pLevelNumber).Length / COLLECTABLE_MAP_STRIDE;
	}
	
	/// <summary>
	/// Row-major offset with no bounds check; for example, item 3, column 2 gives 3*4+2 = 14.
	/// Callers guard it with doesCollectableMapItemExist.
	/// </summary>
	private static int CollectableMapItemElementIndex(int pItemIdx, int pElementIdx)
	{
		return (pItemIdx * COLLECTABLE_MAP_STRIDE) + pElementIdx;
	}	

	/// <summary>
	/// Clamps the level before indexing, so even level -1 or 100 reads a real table. It returns the
	/// stored array reference itself, so writing into the result would change the table for every
	/// later lookup.
	/// </summary>
	private static int[] getCollectableMapForLevel(int pLevel)
	{
		pLevel = validateLevelNumber(pLevel);
		return COLLECTABLE_MAPS[pLevel];
	}

	/// <summary>
	/// Clamped lookup into SIN_PERIOD. For example, index 9 gives 3.4, and index -4 clamps to 0 and
	/// gives 4.
	/// </summary>
	public static float getCollectableSinPeriodForLevel(int pLevel)
	{
		pLevel = validateLevelNumber(pLevel);
		return SIN_PERIOD[pLevel];
	}

	/// <summary>
	/// Valid indices run from 0 to count-1 for the clamped level, so an empty table has no valid
	/// index. Every collectable getter calls this first, which re-fetches and recounts the table on
	/// each call.
	/// </summary>
	public static bool doesCollectableMapItemExist(int pLevelNumber, int pIdx) 
	{
		if(pIdx >= 0 && pIdx < countTotalCollectableItemsInMap(pLevelNumber))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the stored X as a float, except for item types 38, 39 and 40. For those, the X comes
	/// from Frame.Instance.getLevelEndXP() when a Frame instance exists. An invalid index returns
	/// 0, which is also a real stored X in several rows, so use doesCollectableMapItemExist to tell
	/// the two apart.
	/// </summary>
	public static float		getCollectableItemMapX(int pLevelNumber, int pItemIdx)
	{
		if(doesCollectableMapItemExist(pLevelNumber, pItemIdx))
		{
			int item = getCollectableItemType(pLevelNumber, pItemIdx);
			if( item == 38 ||
			    item == 39 ||
			    item == 40 )
			{
				// With no Frame instance, control falls through to the table value below; for the
				// last row of LEVEL_02_COLLECTABLES that value is the stored 6.
				if(Frame.Instance != null)
				{
					return Frame.Instance.getLevelEndXP();
				}
			}
			return getCollectableMapForLevel(pLevelNumber)[CollectableMapItemElementIndex(pItemIdx, COLLECTABLE_MAP_IDX_XP)];
		}
		return 0;
	}

	/// <summary>
	/// Unlike the X getter, this has no override by item type. It returns the stored y as a float,
	/// and values such as -1 and -2 are ordinary results. An invalid index returns 0.
	/// </summary>
	public static float		getCollectableItemMapY(int pLevelNumber, int pItemIdx)
	{
		if(doesCollectableMapItemExist(pLevelNumber, pItemIdx))
		{
			return getCollectableMapForLevel(pLevelNumber)[CollectableMapItemElementIndex(pItemIdx, COLLECTABLE_MAP_IDX_YP)];
		}
		return 0;
	}

	/// <summary>
	/// An invalid index returns 0. However, 0 is also a stored type (LEVEL_01_COLLECTABLES row 1),
	/// so the value alone cannot signal that the item is absent.
	/// </summary>
	public static int		getCollectableItemType(int pLevelNumber, int pItemIdx)
	{
		if(doesCollectableMapItemExist(pLevelNumber, pItemIdx))
		{
			return getCollectableMapForLevel(pLevelNumber)[CollectableMapItemElementIndex(pItemIdx, COLLECTABLE_MAP_IDX_ITEM)];
		}
		return 0;
	}

	/// <summary>
	/// Masks the flags column with VERTICAL_MASK. A row stored as VERTICAL_UP_HALF | HORIZ_RT_HALF
	/// (0x11) yields 0x01, and VERTICAL_NONE | HORIZ_RT_HALF (0x10) yields 0.
	/// </summary>
	public static int		getCollectableItemVerticalOffsetEffect(int pLevelNumber, int pItemIdx)
	{
		if(doesCollectableMapItemExist(pLevelNumber, pItemIdx))
		{
			return (getCollectableMapForLevel(pLevelNumber)[CollectableMapItemElementIndex(pItemIdx, COLLECTABLE_MAP_OFFSET_EFFECT)]) & VERTICAL_MASK;
		}
		return 0;
	}

	/// <summary>
	/// Masks with HORIZONTAL_MASK and keeps the bits in place. For example, 0x11 yields 0x10, while
	/// VERTICAL_SIN alone (0x02) yields 0.
	/// </summary>
	public static int		getCollectableItemHorizontalOffsetEffect(int pLevelNumber, int pItemIdx)
	{
		if(doesCollectableMapItemExist(pLevelNumber, pItemIdx))
		{
			return (getCollectableMapForLevel(pLevelNumber)[CollectableMapItemElementIndex(pItemIdx, COLLECTABLE_MAP_OFFSET_EFFECT)]) & HORIZONTAL_MASK;
		}
		return 0;
	}

	// ---------------------------------------------------------------
	//  ARCS

	private enum ARC_TIMERS
	{
		/// <summary>
		/// Member values 0 to 14 act as column indices into the four ARC_STEP_n_TIMES arrays, and
		/// each name spells the seconds those arrays hold at that index; for example, value 9 maps
		/// to 2, 2, 2, 4. The last member's value is the upper clamp in validateArcTimer. Adding a
		/// member after it without extending all four arrays would let CalcArcStage index past
		/// their end.
		/// </summary>
		TIME_4SEC_4SEC_4SEC_4SEC,	// 0
		TIME_3SEC_3SEC_3SEC_3SEC,	// 1
		TIME_2SEC_2SEC_2SEC_2SEC,	// 2
		TIME_1SEC_1SEC_1SEC_1SEC,	// 3

		TIME_4SEC_4SEC_4SEC_6SEC,	// 4
		TIME_4SEC_4SEC_4SEC_8SEC,	// 5
		TIME_5SEC_5SEC_5SEC_10SEC,	// 6
		TIME_6SEC_6SEC_6SEC_12SEC,	// 7
		TIME_1SEC_1SEC_1SEC_2SEC,	// 8
		TIME_2SEC_2SEC_2SEC_4SEC,	// 9
		TIME_3SEC_3SEC_3SEC_6SEC,	// 10

		/// <summary>
		/// These four members have no timings in their names. At their indices, all four step
		/// arrays hold 4, giving a 16-second cycle like band 0.
		/// </summary>
		UNDEFINED_01,			// 11
		UNDEFINED_02,			// 12
		UNDEFINED_03,			// 13
		UNDEFINED_04			// 14
	};

	/// <summary>
	/// Four stages in cycle order, with values 0 to 3. CalcArcStage returns them as ints through
	/// GetHashCode, which for an int-backed enum yields the member's numeric value, so callers
	/// compare results with (int) of these members.
	/// </summary>
	public enum ARC_CYCLE_STAGES
	{
		OFF_GREEN,
		OFF_ORANGE,
		OFF_RED,
		ON_AND_LIVE
	};

	/// <summary>
	/// Seconds spent in OFF_GREEN for each timer band, indexed by ARC_TIMERS value. All four step
	/// arrays need 15 entries to cover validateArcTimer's clamp to 14.
	/// </summary>
	private static int[] ARC_STEP_1_TIMES = {	4, 3, 2, 1,
												4, 4, 5, 6,
												1, 2, 3,
												4, 4, 4, 4,												
											};
	/// <summary>
	/// Seconds spent in OFF_ORANGE for each band. The values are the same as in the step 1 array.
	/// </summary>
	private static int[] ARC_STEP_2_TIMES = {	4, 3, 2, 1,
												4, 4, 5, 6,
												1, 2, 3,
												4, 4, 4, 4,
											};
	/// <summary>
	/// Seconds spent in OFF_RED for each band, again equal to step 1 at every index.
	/// </summary>
	private static int[] ARC_STEP_3_TIMES = {	4, 3, 2, 1,
												4, 4, 5, 6,
												1, 2, 3,
												4, 4, 4, 4,
											};
	/// <summary>
	/// Seconds spent in ON_AND_LIVE for each band, and the only step array that differs. It gives
	/// bands 4 to 10 a longer live phase; for example, band 5 totals 4+4+4+8 = 20 seconds per
	/// cycle.
	/// </summary>
	private static int[] ARC_STEP_4_TIMES = {	4, 3, 2, 1,
												6, 8, 10, 12,
												2, 4, 6,
												4, 4, 4, 4,
											};


	/// <summary>
	/// Kind codes stored in an arc row's third column and compared by the isArcItem methods. Each
	/// table builds an arc as a vertical column: a bottom node, three spark cells above it, then a
	/// top node at y+4.
	/// </summary>
	private static int ARC_TOP_NODE		= 1;
	private static int ARC_BTM_NODE		= 2;
	private static int ARC_SPARKS		= 3;

	/// <summary>
	/// Ints per arc row. countTotalArcItemsInMap divides by this, so LEVEL_08_ARCS, with two
	/// five-row columns (50 ints), reports 10 items.
	/// </summary>
	private static int ARC_MAP_STRIDE		 = 5;

	/// <summary>
	/// TIME_BAND holds an ARC_TIMERS value and TIME_SHIFT holds whole seconds added to the elapsed
	/// time. The getters here only return these values; CalcArcStage receives them as arguments
	/// from the caller.
	/// </summary>
	private static int ARC_MAP_IDX_XP		 = 0;
	private static int ARC_MAP_IDX_YP		 = 1;
	private static int ARC_MAP_IDX_NODE		 = 2;
	private static int ARC_MAP_IDX_TIME_BAND = 3;
	private static int ARC_MAP_IDX_TIME_SHIFT = 4;

	/// <summary>
	/// One arc at x 7 spanning y -3 to 1, on band 0 (4 seconds per step, 16-second cycle) with a
	/// 2-second shift. All five rows share band and shift, so the whole column changes stage
	/// together.
	/// </summary>
	private static int[] LEVEL_00_ARCS = {	7, -3, ARC_BTM_NODE,  0, 2,
											7, -2, ARC_SPARKS,    0, 2,
											7, -1, ARC_SPARKS,    0, 2,
											7,  0, ARC_SPARKS,    0, 2,
											7,  1, ARC_TOP_NODE,  0, 2
										};
	/// <summary>
	/// Empty tables are valid. Their count is 0, so every arc getter returns 0 or false for this
	/// level.
	/// </summary>
	private static int[] LEVEL_01_ARCS = {};
	/// <summary>
	/// Level index 4 in play order, an arc at x -3 spanning y 12 to 16. With band 0 and shift 2, it
	/// starts 2 seconds into OFF_GREEN.
	/// </summary>
	private static int[] LEVEL_02_ARCS = { -3, 12, ARC_BTM_NODE,  0, 2,
											-3, 13, ARC_SPARKS,    0, 2,
											-3, 14, ARC_SPARKS,    0, 2,
											-3, 15, ARC_SPARKS,    0, 2,
											-3, 16, ARC_TOP_NODE,  0, 2
										};
	/// <summary>
	/// Band 9 gives steps of 2, 2, 2, 4 seconds. With shift 2, elapsed 0 becomes 2, which is not
	/// below 2 but is below 4, so the arc starts in OFF_ORANGE.
	/// </summary>
	private static int[] LEVEL_03_ARCS = { -8, 17, ARC_BTM_NODE,  9, 2,
											-8, 18, ARC_SPARKS,    9, 2,
											-8, 19, ARC_SPARKS,    9, 2,
											-8, 20, ARC_SPARKS,    9, 2,
											-8, 21, ARC_TOP_NODE,  9, 2
										};
	private static int[] LEVEL_04_ARCS = {};
	/// <summary>
	/// Band 9 with shift 5: elapsed 0 becomes 5, which is below 6, so the arc starts in OFF_RED. It
	/// goes live one second later, when the value reaches 6.
	/// </summary>
	private static int[] LEVEL_05_ARCS = {  4, 27, ARC_BTM_NODE,  9, 5,
											4, 28, ARC_SPARKS,    9, 5,
											4, 29, ARC_SPARKS,    9, 5,
											4, 30, ARC_SPARKS,    9, 5,
											4, 31, ARC_TOP_NODE,  9, 5
										};
	/// <summary>
	/// Same band and shift as LEVEL_05_ARCS, so both arcs follow the same stage timing at their own
	/// positions.
	/// </summary>
	private static int[] LEVEL_06_ARCS = {  8, 12, ARC_BTM_NODE,  9, 5,
											8, 13, ARC_SPARKS,    9, 5,
											8, 14, ARC_SPARKS,    9, 5,
											8, 15, ARC_SPARKS,    9, 5,
											8, 16, ARC_TOP_NODE,  9, 5
										};
	/// <summary>
	/// Band 2 with no shift gives 2 seconds per step and an 8-second cycle, starting in OFF_GREEN.
	/// </summary>
	private static int[] LEVEL_07_ARCS = {  9, 17, ARC_BTM_NODE,  2, 0,
											9, 18, ARC_SPARKS,    2, 0,
											9, 19, ARC_SPARKS,    2, 0,
											9, 20, ARC_SPARKS,    2, 0,
											9, 21, ARC_TOP_NODE,  2, 0
										};
	/// <summary>
	/// Two arcs: the first on band 1 (3-second steps, 12-second cycle) and the second on band 2
	/// (2-second steps, 8-second cycle), both unshifted. Both start in OFF_GREEN, and their cycles
	/// line up again every 24 seconds.
	/// </summary>
	private static int[] LEVEL_08_ARCS = {  0, 22, ARC_BTM_NODE,  1, 0,
											0, 23, ARC_SPARKS,    1, 0,
											0, 24, ARC_SPARKS,    1, 0,
											0, 25, ARC_SPARKS,    1, 0,
											0, 26, ARC_TOP_NODE,  1, 0,

										    8, 27, ARC_BTM_NODE,  2, 0,
											8, 28, ARC_SPARKS,    2, 0,
											8, 29, ARC_SPARKS,    2, 0,
											8, 30, ARC_SPARKS,    2, 0,
											8, 31, ARC_TOP_NODE,  2, 0
										};
	private static int[] LEVEL_09_ARCS = {};
	private static int[] LEVEL_10_ARCS = {};
	/// <summary>
	/// Level index 11, an arc at x 10 spanning y 47 to 51 on band 2 with no shift.
	/// </summary>
	private static int[] LEVEL_11_ARCS = {   10, 47, ARC_BTM_NODE,  2,  0,
											 10, 48, ARC_SPARKS,    2,  0,
											 10, 49, ARC_SPARKS,    2,  0,
											 10, 50, ARC_SPARKS,    2,  0,
											 10, 51, ARC_TOP_NODE,  2,  0
										};
	/// <summary>
	/// Two arcs on the same band and shift, so they change stage at the same moments.
	/// </summary>
	private static int[] LEVEL_12_ARCS = {   -2, 12, ARC_BTM_NODE,  2,  0,
											 -2, 13, ARC_SPARKS,    2,  0,
											 -2, 14, ARC_SPARKS,    2,  0,
											 -2, 15, ARC_SPARKS,    2,  0,
											 -2, 16, ARC_TOP_NODE,  2,  0,

											 -6, 22, ARC_BTM_NODE,  2,  0,
											 -6, 23, ARC_SPARKS,    2,  0,
											 -6, 24, ARC_SPARKS,    2,  0,
											 -6, 25, ARC_SPARKS,    2,  0,
											 -6, 26, ARC_TOP_NODE,  2,  0
										};
	private static int[] LEVEL_13_ARCS = {};
	/// <summary>
	/// Level index 14, an arc at x 10 spanning y 12 to 16 on band 2 with no shift.
	/// </summary>
	private static int[] LEVEL_14_ARCS = {   10, 12, ARC_BTM_NODE,  2,  0,
											 10, 13, ARC_SPARKS,    2,  0,
											 10, 14, ARC_SPARKS,    2,  0,
											 10, 15, ARC_SPARKS,    2,  0,
											 10, 16, ARC_TOP_NODE,  2,  0
										};
	/// <summary>
	/// Band 9 with no shift: 6 seconds off through green, orange and red, then 4 seconds live, in a
	/// 10-second cycle.
	/// </summary>
	private static int[] LEVEL_15_ARCS = { -10,  77, ARC_BTM_NODE,  9,  0,
											-10,  78, ARC_SPARKS,    9,  0,
											-10,  79, ARC_SPARKS,    9,  0,
											-10,  80, ARC_SPARKS,    9,  0,
											-10,  81, ARC_TOP_NODE,  9,  0
										};
	/// <summary>
	/// Band 1: 3 seconds in each stage, in a 12-second cycle.
	/// </summary>
	private static int[] LEVEL_16_ARCS = {   10,  82, ARC_BTM_NODE,  1,  0,
											 10,  83, ARC_SPARKS,    1,  0,
											 10,  84, ARC_SPARKS,    1,  0,
											 10,  85, ARC_SPARKS,    1,  0,
											 10,  86, ARC_TOP_NODE,  1,  0
										};


	/// <summary>
	/// Same play order as the other per-level tables; for example, level index 10 reads
	/// LEVEL_05_ARCS.
	/// </summary>
	private static int[][]		ARC_MAPS = { LEVEL_00_ARCS,
											 LEVEL_09_ARCS,
											 LEVEL_10_ARCS,
											 LEVEL_01_ARCS,
											 LEVEL_02_ARCS,
											 LEVEL_03_ARCS,
											 LEVEL_04_ARCS,
											 LEVEL_06_ARCS,
											 LEVEL_07_ARCS,
											 LEVEL_08_ARCS,
											 LEVEL_05_ARCS,
											 LEVEL_11_ARCS,
											 LEVEL_12_ARCS,
											 LEVEL_13_ARCS,
											 LEVEL_14_ARCS,
											 LEVEL_15_ARCS,
											 LEVEL_16_ARCS
										  };

	/// <summary>
	/// Clamps a band into 0 to 14, where 14 is UNDEFINED_04's value read through GetHashCode. For
	/// example, -2 becomes 0 and 20 becomes 14, so a bad band falls back to 4-second steps instead
	/// of throwing.
	/// </summary>
	private static int validateArcTimer(int timerNum)
	{
		if(timerNum < 0)
		{
			timerNum = 0;
		}
		if(timerNum > ARC_TIMERS.UNDEFINED_04.GetHashCode())
		{
			timerNum = ARC_TIMERS.UNDEFINED_04.GetHashCode();
		}
		return timerNum;
	}

	/// <summary>
	/// Works in whole seconds. The elapsed time is floored, the shift is added, the result is
	/// wrapped into one cycle of step1+step2+step3+step4 seconds, and the first stage whose running
	/// total exceeds it is returned. Example with band 9 (steps 2, 2, 2, 4; cycle 10), shift 5 and
	/// elapsed 13.7: floor 13, plus 5 is 18, 18 % 10 is 8, and 8 is not below 6, so the result is
	/// ON_AND_LIVE (3).
	/// </summary>
	public static int CalcArcStage(int pTimerType, int pTimeShift, float pTimeElapsed)
	{
		pTimerType = validateArcTimer(pTimerType);
		int tStep1 = ARC_STEP_1_TIMES[pTimerType];
		int tStep2 = ARC_STEP_2_TIMES[pTimerType];
		int tStep3 = ARC_STEP_3_TIMES[pTimerType];
		int tStep4 = ARC_STEP_4_TIMES[pTimerType];

		// Flooring means the stage changes only on whole-second boundaries, so 3.0 and 3.99 give
		// the same stage.
		int elapse = (int)Mathf.Floor(pTimeElapsed);
		elapse += pTimeShift;

		int full = tStep1 + tStep2 + tStep3 + tStep4;

		// Every band's steps sum to at least 4, so the modulo never divides by zero. The wrap runs
		// only when elapse reaches a full cycle, so a negative value from negative time or shift
		// skips it and lands in OFF_GREEN, because it is below tStep1.
		if(elapse >= full)
		{
			elapse %= full;
		}

		// Thresholds are cumulative. With band 1 (3-second steps), elapse 0 to 2 is green, 3 to 5
		// orange, 6 to 8 red, and 9 to 11 live.
		if(elapse < tStep1)  
		{
			return ARC_CYCLE_STAGES.OFF_GREEN.GetHashCode();
		}
		else if(elapse < (tStep1 + tStep2)) 
		{
			return ARC_CYCLE_STAGES.OFF_ORANGE.GetHashCode();
		}
		else if(elapse < (tStep1 + tStep2 + tStep3)) 
		{
			return ARC_CYCLE_STAGES.OFF_RED.GetHashCode();
		}
		else
		{
			return ARC_CYCLE_STAGES.ON_AND_LIVE.GetHashCode();
		}
	}

	/// <summary>
	/// Clamps through validateLevelNumber before indexing, so every level number maps to one of the
	/// 17 arc tables.
	/// </summary>
	private static int[] getArcMapForLevel(int pLevel)
	{
		pLevel = validateLevelNumber(pLevel);
		return ARC_MAPS[pLevel];
	}

	/// <summary>
	/// Integer division by 5 gives the row count; for example, the 25-int LEVEL_00_ARCS reports 5
	/// items and empty tables report 0.
	/// </summary>
	public static int		countTotalArcItemsInMap(int pLevelNumber)
	{
		return getArcMapForLevel(pLevelNumber).Length / ARC_MAP_STRIDE;
	}
	
	/// <summary>
	/// Row-major offset with no bounds check; for example, item 6, column 4 gives 6*5+4 = 34.
	/// </summary>
	private static int ArcMapItemElementIndex(int pItemIdx, int pElementIdx)
	{
		return (pItemIdx * ARC_MAP_STRIDE) + pElementIdx;
	}	

	/// <summary>
	/// True only for 0 to count-1 of the clamped level. On a level with an empty arc table, every
	/// index is rejected.
	/// </summary>
	public static bool doesArcMapItemExist(int pLevelNumber, int pIdx) 
	{
		if(pIdx >= 0 && pIdx < countTotalArcItemsInMap(pLevelNumber))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Returns an int, unlike the collectable X getter. An invalid index gives 0, which
	/// LEVEL_08_ARCS also stores as a real x.
	/// </summary>
	public static int	getArcItemMapX(int pLevelNumber, int pItemIdx)
	{
		if(doesArcMapItemExist(pLevelNumber, pItemIdx))
		{
			return getArcMapForLevel(pLevelNumber)[ArcMapItemElementIndex(pItemIdx, ARC_MAP_IDX_XP)];
		}
		return 0;
	}

	/// <summary>
	/// Returns the stored y for the row, or 0 for an invalid index. Within one arc, rows run from
	/// the bottom node at the lowest y to the top node four cells above.
	/// </summary>
	public static int	getArcItemMapY(int pLevelNumber, int pItemIdx)
	{
		if(doesArcMapItemExist(pLevelNumber, pItemIdx))
		{
			return getArcMapForLevel(pLevelNumber)[ArcMapItemElementIndex(pItemIdx, ARC_MAP_IDX_YP)];
		}
		return 0;
	}

	/// <summary>
	/// The &amp;&amp; short-circuits, so the table is indexed only after the existence check
	/// passes. An invalid index returns false instead of throwing.
	/// </summary>
	public static bool isArcItemTopNode(int pLevelNumber, int pItemIdx)
	{
		if(doesArcMapItemExist(pLevelNumber, pItemIdx) && 
		   (getArcMapForLevel(pLevelNumber)[ArcMapItemElementIndex(pItemIdx, ARC_MAP_IDX_NODE)]) == ARC_TOP_NODE)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks for the bottom-node code with the same short-circuit guard. In each shown column,
	/// this is the first of the five rows.
	/// </summary>
	public static bool isArcItemBtmNode(int pLevelNumber, int pItemIdx)
	{
		if(doesArcMapItemExist(pLevelNumber, pItemIdx) && 
		   (getArcMapForLevel(pLevelNumber)[ArcMapItemElementIndex(pItemIdx, ARC_MAP_IDX_NODE)]) == ARC_BTM_NODE)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Matches ARC_SPARKS rows, which are the three middle cells of each column.
	/// </summary>
	public static bool isArcItemArcNode(int pLevelNumber, int pItemIdx)
	{
		if(doesArcMapItemExist(pLevelNumber, pItemIdx) && 
		   (getArcMapForLevel(pLevelNumber)[ArcMapItemElementIndex(pItemIdx, ARC_MAP_IDX_NODE)]) == ARC_SPARKS)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the raw band without clamping. CalcArcStage clamps it through validateArcTimer. An
	/// invalid index returns 0, which reads as band 0.
	/// </summary>
	public static int		getArcItemTimerType(int pLevelNumber, int pItemIdx)
	{
		if(doesArcMapItemExist(pLevelNumber, pItemIdx))
		{
			return getArcMapForLevel(pLevelNumber)[ArcMapItemElementIndex(pItemIdx, ARC_MAP_IDX_TIME_BAND)];
		}
		return 0;
	}

	/// <summary>
	/// Returns the whole-second shift to pass to CalcArcStage with the band. An invalid index
	/// returns 0, meaning no shift.
	/// </summary>
	public static int		getArcItemTimerShift(int pLevelNumber, int pItemIdx)
	{
		if(doesArcMapItemExist(pLevelNumber, pItemIdx))
		{
			return getArcMapForLevel(pLevelNumber)[ArcMapItemElementIndex(pItemIdx, ARC_MAP_IDX_TIME_SHIFT)];
		}
		return 0;
	}

	// ---------------------------------------------------------------
	//  CREATURES


	private static int CREATURE_MAP_STRIDE			= 8;

	/// <summary>
	/// Column offsets within an eight-int creature row (CREATURE_MAP_STRIDE): x, y, creature type,
	/// cycle time, start time, then three extra columns. The extra columns hold 0 in every row
	/// shown.
	/// </summary>
	private static int CREATURE_MAP_IDX_XP			= 0;
	private static int CREATURE_MAP_IDX_YP			= 1;
	private static int CREATURE_MAP_IDX_TYPE		= 2;
	private static int CREATURE_MAP_IDX_CYCLE_TIME	= 3;
	private static int CREATURE_MAP_IDX_START_TIME 	= 4;
	private static int CREATURE_MAP_IDX_EXTRA_6 	= 5;
	private static int CREATURE_MAP_IDX_EXTRA_7 	= 6;
	private static int CREATURE_MAP_IDX_EXTRA_8 	= 7;


	/// <summary>
	/// Type codes stored in a row's third column. Spider rows come in body/line pairs with the same
	/// x, y, cycle and start values. Because each is a separate row, one spider counts as two
	/// creatures.
	/// </summary>
	private static int SPIDER_LINE	 	=    0;
	private static int SPIDER_BODY		=    1;
	private static int CATERPILLAR 		=    2;
	private static int BIRD 			=    3;
	private static int PENGUIN 			=    4;

	/// <summary>
	/// Two rows forming one spider at 3, 4 with cycle 10 and start 5. countTotalCreaturesInMap
	/// reports 2 for level index 0.
	/// </summary>
	private static int[] LEVEL_00_CREATURES = { 3,  4, SPIDER_BODY, 10, 5, 0, 0, 0,
											    3,  4, SPIDER_LINE, 10, 5, 0, 0, 0
											 };
	private static int[] LEVEL_01_CREATURES = {};
	private static int[] LEVEL_02_CREATURES = { 10,  9, SPIDER_BODY, 10, 5, 0, 0, 0,
											    10,  9, SPIDER_LINE, 10, 5, 0, 0, 0
											 };
	private static int[] LEVEL_03_CREATURES = { 5,  19, SPIDER_BODY, 8, 5, 0, 0, 0,
											    5,  19, SPIDER_LINE, 8, 5, 0, 0, 0
											 };
	private static int[] LEVEL_04_CREATURES = { 0,  9, SPIDER_BODY, 8, 5, 0, 0, 0,
											    0,  9, SPIDER_LINE, 8, 5, 0, 0, 0
											 };
	private static int[] LEVEL_05_CREATURES = {};
	private static int[] LEVEL_06_CREATURES = {};
	private static int[] LEVEL_07_CREATURES = { 7,  24, SPIDER_BODY, 8, 5, 0, 0, 0,
											    7,  24, SPIDER_LINE, 8, 5, 0, 0, 0
											 };
	/// <summary>
	/// Seven rows: three caterpillars and two spider pairs. The pairs at x -7 and 7 share y and
	/// cycle but start at 2 and 6.
	/// </summary>
	private static int[] LEVEL_08_CREATURES = { 5, -3,    CATERPILLAR, 	 12, 3, 0, 0, 0,
												0,  7, 	  CATERPILLAR,    8, 2, 0, 0, 0,
											   -7,  9,    SPIDER_BODY,    8, 2, 0, 0, 0,
							 				   -7,  9,    SPIDER_LINE,    8, 2, 0, 0, 0,
	 											7,  9,    SPIDER_BODY,    8, 6, 0, 0, 0,
							 				   7,  9,    SPIDER_LINE,    8, 6, 0, 0, 0,
											   -5, 32,    CATERPILLAR,   16, 0, 0, 0, 0
											 };
	private static int[] LEVEL_09_CREATURES = {};
	private static int[] LEVEL_10_CREATURES = {};
	/// <summary>
	/// A spider pair plus one bird at y 20, three rows in all.
	/// </summary>
	private static int[] LEVEL_11_CREATURES = {   1,  9, SPIDER_BODY,   8, 6, 0, 0, 0,
												  1,  9, SPIDER_LINE,   8, 6, 0, 0, 0,
												  0, 20, BIRD,         16, 0, 0, 0, 0
											};
	private static int[] LEVEL_12_CREATURES = {  10, 34, SPIDER_BODY,  8, 6, 0, 0, 0,
											     10, 34, SPIDER_LINE,  8, 6, 0, 0, 0,
											      5, 52, CATERPILLAR, 12, 5, 0, 0, 0,
											     10, 54, SPIDER_BODY,  8, 6, 0, 0, 0,
											     10, 54, SPIDER_LINE,  8, 6, 0, 0, 0,
											      0, 60, BIRD, 	      16, 0, 0, 0, 0
											};
	private static int[] LEVEL_13_CREATURES = { -3, 52, CATERPILLAR, 10, 0, 0, 0, 0
											};
	/// <summary>
	/// Three spider pairs along y 24 with cycle 6 and starts 0, 2 and 4, so each pair is offset by
	/// a third of the cycle.
	/// </summary>
	private static int[] LEVEL_14_CREATURES = { -8, 24, SPIDER_BODY, 6, 0, 0, 0, 0,
												-8, 24, SPIDER_LINE, 6, 0, 0, 0, 0,
											 	 0, 24, SPIDER_BODY, 6, 2, 0, 0, 0,
											 	 0, 24, SPIDER_LINE, 6, 2, 0, 0, 0,
											 	 8, 24, SPIDER_BODY, 6, 4, 0, 0, 0,
											 	 8, 24, SPIDER_LINE, 6, 4, 0, 0, 0
											 };
	/// <summary>
	/// Four penguins, one spider pair and a bird, seven rows in all.
	/// </summary>
	private static int[] LEVEL_15_CREATURES = { 11, -3, PENGUIN,    10, 0, 0, 0, 0,
	                                            10, 19, SPIDER_BODY, 9, 0, 0, 0, 0,
											    10, 19, SPIDER_LINE, 9, 0, 0, 0, 0,
											    11, 27, PENGUIN,     16, 0, 0, 0, 0,
											     9, 52, PENGUIN,     18, 0, 0, 0, 0,
											     1, 57, PENGUIN,     10, 0, 0, 0, 0,
												 0, 85, BIRD, 	     16, 0, 0, 0, 0
											 };
	/// <summary>
	/// Nine rows. The two spider pairs at y 59 share cycle 8 but start at 0 and 4, half a cycle
	/// apart.
	/// </summary>
	private static int[] LEVEL_16_CREATURES = { 10, 24, SPIDER_BODY,  8, 6, 0, 0, 0,
												10, 24, SPIDER_LINE,  8, 6, 0, 0, 0,
												 9, 32, CATERPILLAR,  8, 0, 0, 0, 0,
												 5, 52, PENGUIN,      8, 0, 0, 0, 0,
												-1, 59, SPIDER_BODY,  8, 0, 0, 0, 0,
											    -1, 59, SPIDER_LINE,  8, 0, 0, 0, 0,
											     3, 59, SPIDER_BODY,  8, 4, 0, 0, 0,
											     3, 59, SPIDER_LINE,  8, 4, 0, 0, 0,
												 0, 85, BIRD, 		 16, 0, 0, 0, 0
											 };

	/// <summary>
	/// Same play order as the other per-level tables; for example, level index 1 reads
	/// LEVEL_09_CREATURES, which is empty.
	/// </summary>
	private static int[][]		CREATURE_MAPS = { LEVEL_00_CREATURES,
												  LEVEL_09_CREATURES,
												  LEVEL_10_CREATURES,
												  LEVEL_01_CREATURES,
												  LEVEL_02_CREATURES,
												  LEVEL_03_CREATURES,
												  LEVEL_04_CREATURES,
												  LEVEL_06_CREATURES,
												  LEVEL_07_CREATURES,
												  LEVEL_08_CREATURES,
												  LEVEL_05_CREATURES,
												  LEVEL_11_CREATURES,
												  LEVEL_12_CREATURES,
												  LEVEL_13_CREATURES,
												  LEVEL_14_CREATURES,
												  LEVEL_15_CREATURES,
												  LEVEL_16_CREATURES
										  	 	};

	/// <summary>
	/// Clamps through validateLevelNumber before indexing, so level -1 reads index 0's creatures.
	/// </summary>
	private static int[] getCreatureMapForLevel(int pLevel)
	{
		pLevel = validateLevelNumber(pLevel);
		return CREATURE_MAPS[pLevel];
	}

	/// <summary>
	/// Integer division by 8; for example, the 16 ints of LEVEL_00_CREATURES give 2, and empty
	/// tables give 0.
	/// </summary>
	public static int		countTotalCreaturesInMap(int pLevelNumber)
	{
		return getCreatureMapForLevel(pLevelNumber).Length / CREATURE_MAP_STRIDE;
	}
	
	/// <summary>
	/// Row-major offset with no bounds check; for example, item 2, column 3 gives 2*8+3 = 19.
	/// </summary>
	private static int CreatureMapItemElementIndex(int pItemIdx, int pElementIdx)
	{
		return (pItemIdx * CREATURE_MAP_STRIDE) + pElementIdx;
	}	

	/// <summary>
	/// Valid for 0 to count-1 of the clamped level. Every creature getter calls this before
	/// reading.
	/// </summary>
	public static bool doesCreatureMapItemExist(int pLevelNumber, int pIdx) 
	{
		if(pIdx >= 0 && pIdx < countTotalCreaturesInMap(pLevelNumber))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Stored x, or 0 for an invalid index. Since 0 is also a real x (LEVEL_04_CREATURES), check
	/// existence first.
	/// </summary>
	public static int	getCreatureMapX(int pLevelNumber, int pItemIdx)
	{
		if(doesCreatureMapItemExist(pLevelNumber, pItemIdx))
		{
			return getCreatureMapForLevel(pLevelNumber)[CreatureMapItemElementIndex(pItemIdx, CREATURE_MAP_IDX_XP)];
		}
		return 0;
	}

	/// <summary>
	/// Stored y, or 0 for an invalid index. Negative values such as -3 appear in real rows.
	/// </summary>
	public static int	getCreatureMapY(int pLevelNumber, int pItemIdx)
	{
		if(doesCreatureMapItemExist(pLevelNumber, pItemIdx))
		{
			return getCreatureMapForLevel(pLevelNumber)[CreatureMapItemElementIndex(pItemIdx, CREATURE_MAP_IDX_YP)];
		}
		return 0;
	}

	/// <summary>
	/// An invalid index returns 0, which equals SPIDER_LINE, so check doesCreatureMapItemExist
	/// before trusting the type.
	/// </summary>
	public static int		getCreatureMapCreatureType(int pLevelNumber, int pItemIdx)
	{
		if(doesCreatureMapItemExist(pLevelNumber, pItemIdx))
		{
			return getCreatureMapForLevel(pLevelNumber)[CreatureMapItemElementIndex(pItemIdx, CREATURE_MAP_IDX_TYPE)];
		}
		return 0;
	}

	/// <summary>
	/// Stored cycle length, for example 10 for the spider in LEVEL_00_CREATURES. An invalid index
	/// returns 0.
	/// </summary>
	public static int		getCreatureMapCycleTime(int pLevelNumber, int pItemIdx)
	{
		if(doesCreatureMapItemExist(pLevelNumber, pItemIdx))
		{
			return getCreatureMapForLevel(pLevelNumber)[CreatureMapItemElementIndex(pItemIdx, CREATURE_MAP_IDX_CYCLE_TIME)];
		}
		return 0;
	}

	/// <summary>
	/// Stored start value. Rows of one spider pair share it, while different pairs use it to
	/// stagger their timing.
	/// </summary>
	public static int		getCreatureMapStartTime(int pLevelNumber, int pItemIdx)
	{
		if(doesCreatureMapItemExist(pLevelNumber, pItemIdx))
		{
			return getCreatureMapForLevel(pLevelNumber)[CreatureMapItemElementIndex(pItemIdx, CREATURE_MAP_IDX_START_TIME)];
		}
		return 0;
	}

	/// <summary>
	/// Reads the sixth column. Every shown row stores 0 there, so this yields 0 for valid and
	/// invalid indices alike.
	/// </summary>
	public static int		getCreatureMapExtra6(int pLevelNumber, int pItemIdx)
	{
		if(doesCreatureMapItemExist(pLevelNumber, pItemIdx))
		{
			return getCreatureMapForLevel(pLevelNumber)[CreatureMapItemElementIndex(pItemIdx, CREATURE_MAP_IDX_EXTRA_6)];
		}
		return 0;
	}

	/// <summary>
	/// Reads the seventh column, which is 0 in every shown row.
	/// </summary>
	public static int		getCreatureMapExtra7(int pLevelNumber, int pItemIdx)
	{
		if(doesCreatureMapItemExist(pLevelNumber, pItemIdx))
		{
			return getCreatureMapForLevel(pLevelNumber)[CreatureMapItemElementIndex(pItemIdx, CREATURE_MAP_IDX_EXTRA_7)];
		}
		return 0;
	}

	/// <summary>
	/// Reads the eighth and last column of the row, which is 0 in every shown row.
	/// </summary>
	public static int		getCreatureMapExtra8(int pLevelNumber, int pItemIdx)
	{
		if(doesCreatureMapItemExist(pLevelNumber, pItemIdx))
		{
			return getCreatureMapForLevel(pLevelNumber)[CreatureMapItemElementIndex(pItemIdx, CREATURE_MAP_IDX_EXTRA_8)];
		}
		return 0;
	}
}
