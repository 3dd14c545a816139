using UnityEngine;

namespace ChartboostSDK {
/**
 * Use this class to specify types of levels.
 */
public enum CBLevelType {
	/// <summary>
	/// Numbering starts at 1, so zero is not a named level.
	/// </summary>
	HIGHEST_LEVEL_REACHED = 1,
	
	CURRENT_AREA = 2,
	
	CHARACTER_LEVEL = 3,
	
	OTHER_SEQUENTIAL = 4,
	
	OTHER_NONSEQUENTIAL = 5
}
}
