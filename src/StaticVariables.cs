public enum e_SCENE_STATE
{
	LevelSelection
}

public enum e_MenuState
{
	LevelSelection,
	LevelWin
}

public class StaticVariables
{
	//===>PlayerPrefs keys
	public static string sv_iprefLevels = "sv_iprefLevels";
	public static string sv_LevelSelectionArray = "sv_LevelSelectionArray";
	public static string sv_prefVehiclesBought = "sv_prefVehiclesBought";
	public static string sv_iprefMoneyEarned = "sv_iprefMoneyEarned";
	// A level's number is added to this prefix for its medal: 1 bronze, 2 silver, 3 gold.
	public static string _levelStarsData = "_levelStarsData";

	//===>State
	public static int sv_ilevelSelected;
	public static int sv_iInitialLevel;
	public static int sv_iThemeNumber;
	public static string sv_sLoadScene;
	public static e_SCENE_STATE mCurrentScene;
	public static e_MenuState enum_MenuState;
}
