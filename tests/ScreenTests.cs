/*
 * Runs the example scenes through the host engine and asserts what each screen does, advancing
 * time with Engine.Run in whole 1/60 s frames and pressing buttons with Program.Click. Before each
 * test, the constructor re-registers the scenes, deletes the saved prefs file and resets
 * MenuManager.unlockallnum. A scene load clears objects and timers but not the frame count, so
 * Time.time keeps rising from test to test. Tests run one at a time because the engine's lists,
 * the prefs file and the game's static fields are shared.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each thing the screens do, then the rules those rest on, through the example's scenes.</summary>
public class ScreenTests
{
	const string All = "1111111111111111111111111";

	public ScreenTests()
	{
		Program.AddScenes();
		PlayerPrefs.DeleteAll();
		MenuManager.unlockallnum = 0;
	}

	/// <summary>
	/// Zero seconds runs no frame, so when this returns only the load's Awake and OnEnable calls
	/// have happened.
	/// </summary>
	static void Load(string _scene, float _seconds)
	{
		SceneManager.LoadScene(_scene);
		Engine.Run(_seconds);
	}

	/// <summary>
	/// Returns the first object of that name in scene order, active or not; First throws when there
	/// is none.
	/// </summary>
	static GameObject Find(string _name) { return Engine.objects.First(o => o.name == _name); }
	static Vector3 Position(string _name) { return Find(_name).transform.localPosition; }
	static float Scale(string _name) { return Find(_name).transform.localScale.x; }
	static Image Image(string _name) { return Find(_name).GetComponent<Image>(); }

	[Fact]
	public void FirstRunDefaultsAreSavedAndNeverOverwritten()
	{
		Load("Menu", 0);
		Assert.Equal(1, PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels));
		Assert.Equal("0", PlayerPrefs.GetString(StaticVariables.sv_iprefMoneyEarned));
		// One character per vehicle; a fresh save owns only the first of 25.
		Assert.Equal("1000000000000000000000000", PlayerPrefs.GetString(StaticVariables.sv_prefVehiclesBought));
		PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, 9);
		PlayerPrefs.SetInt(StaticVariables.sv_iprefMoneyEarned, 300);
		PlayerPrefs.SetString(StaticVariables.sv_prefVehiclesBought, All);
		Load("Menu", 0);
		Assert.Equal(9, PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels));
		Assert.Equal(300, PlayerPrefs.GetInt(StaticVariables.sv_iprefMoneyEarned));
		Assert.Equal(All, PlayerPrefs.GetString(StaticVariables.sv_prefVehiclesBought));
	}

	[Fact]
	public void MenuIntroBringsTheTitleInThenPopsAndSlidesTheMenuStaggered()
	{
		Load("Menu", 0.2f);
		Assert.InRange(Scale("Title"), 0.01f, 0.99f);
		Assert.False(Find("MenuUI").activeSelf);
		// By 2.9 s the panel is active and MoreGames has reached x -400, while Settings is still
		// between 2000 and 400, so the button slides are staggered.
		Engine.Run(2.7f);
		Assert.True(Find("MenuUI").activeSelf);
		Assert.Equal(-400, Position("MoreGames").x);
		Assert.InRange(Position("Settings").x, 401, 1999);
		// One more second is expected to end every tween; a tween's last frame sets the exact end
		// value, so whole numbers can be compared exactly.
		Engine.Run(1);
		Assert.Equal(1, Scale("Title"));
		Assert.Equal(1, Scale("MenuUI"));
		Assert.Equal(0, Position("Store").x);
		Assert.Equal(400, Position("Settings").x);
	}

	[Fact]
	public void MenuOutPlaysTheExitAndSlidesTheButtonsOff()
	{
		Load("Menu", 4);
		Program.Click("MenuManager", "BarOut");
		Engine.Run(0.2f);
		Assert.Equal(1, Scale("MenuUI"));
		// The panel is expected to be inactive once its shrink completes, with every button at x
		// -2000.
		Engine.Run(2.5f);
		Assert.False(Find("MenuUI").activeSelf);
		Assert.All(new[] { "MoreGames", "Store", "Settings" }, button => Assert.Equal(-2000, Position(button).x));
	}

	[Fact]
	public void BarsSlideIn()
	{
		Load("Menu", 0);
		Program.Click("MenuManager", "BarIn");
		Engine.Run(1.1f);
		Assert.Equal(500, Position("TopBar").y);
		Assert.Equal(-500, Position("BottomBar").y);
	}

	[Fact]
	public void SettingsFadeTheMenuAfterTheDelay()
	{
		Load("Menu", 0);
		// The delay 1 arrives as a string, and Click converts it to the parameter's type; alpha is
		// expected to be still 0 after 1 s and to reach 0.75 by 1.6 s.
		Program.Click("MenuManager", "SettingsIn", "1");
		Engine.Run(1);
		Assert.Equal(0, Image("Alpha").color.a);
		Engine.Run(0.6f);
		Assert.Equal(0.75f, Image("Alpha").color.a);
	}

	[Theory]
	[InlineData(5, 4)]
	[InlineData(25, 24)]
	public void LevelSelectionEntrySlidesInAndShowsTheHighestLevelWithItsMedal(int _level, int _index)
	{
		PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, _level);
		PlayerPrefs.SetInt(StaticVariables._levelStarsData + _level, 3);
		Load("LevelSelection", 1);
		Assert.Equal(1, MenuManager.unlockallnum);
		Assert.Equal("LevelSelectionMusic", Find("SoundManager").GetComponent<AudioSource>().clip.name);
		Assert.InRange(Scale("LevelList"), 0.01f, 0.99f);
		Engine.Run(2);
		Assert.Equal(Vector3.zero, Position("Panel"));
		Assert.Equal(-450, Position("Select").y);
		Assert.Equal(1, Scale("LevelList"));
		// Level n is zero-based index n - 1: 5 gives 4, and 25 gives 24, the highest index
		// SwipeControl.NextLevel reaches.
		Assert.Equal(_index, SwipeControl.mee.currentValue);
		Assert.Equal("Gold", Image("Badge").sprite.name);
		Assert.Equal(1, Scale("Badge"));
		Assert.Equal(e_MenuState.LevelSelection, StaticVariables.enum_MenuState);
		Assert.Equal(e_SCENE_STATE.LevelSelection, StaticVariables.mCurrentScene);
	}

	[Theory]
	[InlineData("", true)]
	[InlineData(All, false)]
	public void UnlockAllPopupShowsOnTheSeventhVisitUnlessAllLevelsAreOwned(string _levels, bool _popup)
	{
		PlayerPrefs.SetString(StaticVariables.sv_LevelSelectionArray, _levels);
		// Six earlier visits make this the seventh: with no levels owned, the popup shows, the
		// panel stays at y 1200 and the count resets to 0; with all 25 owned, the count just rises
		// to 7.
		MenuManager.unlockallnum = 6;
		Load("LevelSelection", 2);
		Assert.Equal(_popup, Find("UnlockAllLevelsPopup").activeSelf);
		Assert.Equal(_popup ? 1200 : 0, Position("Panel").y);
		Assert.Equal(_popup ? 0 : 7, MenuManager.unlockallnum);
	}

	[Theory]
	[InlineData("closeunlockpopup")]
	[InlineData("callunlocklvlbuy")]
	public void ClosingOrBuyingFromThePopupHidesItAndSlidesInWithNothingUnlocked(string _button)
	{
		MenuManager.unlockallnum = 6;
		Load("LevelSelection", 0.1f);
		Program.Click("LevelSelectionManager", _button);
		Engine.Run(2);
		Assert.False(Find("UnlockAllLevelsPopup").activeSelf);
		Assert.Equal(0, Position("Panel").y);
		// Buying is expected to unlock nothing: the levels string stays empty and the
		// unlock-levels offer stays visible.
		Assert.Equal("", PlayerPrefs.GetString(StaticVariables.sv_LevelSelectionArray));
		Assert.True(Find("UnlockLevels").activeSelf);
	}

	[Fact]
	public void MoneyShowsAndFollowsTheSavedValue()
	{
		PlayerPrefs.SetInt(StaticVariables.sv_iprefMoneyEarned, 1200);
		Load("LevelSelection", 0.1f);
		Assert.Equal("1200", Find("Money").GetComponent<Text>().text);
		PlayerPrefs.SetInt(StaticVariables.sv_iprefMoneyEarned, 50);
		Engine.Run(0.05f);
		Assert.Equal("50", Find("Money").GetComponent<Text>().text);
	}

	[Theory]
	[InlineData(1, "Bronze")]
	[InlineData(2, "Silver")]
	[InlineData(3, "Gold")]
	[InlineData(0, null)]
	public void SwipingMovesOneLevelAndBouncesInItsMedal(int _medal, string _sprite)
	{
		PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, 1);
		PlayerPrefs.SetInt(StaticVariables._levelStarsData + "1", 3);
		PlayerPrefs.SetInt(StaticVariables._levelStarsData + "2", _medal);
		Load("LevelSelection", 3);
		// NextLevel takes the index from 0 to 1; SwipeControl.Update then sets the list's x to -1
		// * 600 = -600 and sv_iInitialLevel to 1 + 1 = 2.
		Program.Click("LevelList", "NextLevel");
		Engine.Run(0.2f);
		Assert.Equal(1, SwipeControl.mee.currentValue);
		Assert.Equal(-600, Position("LevelList").x);
		Assert.Equal(2, StaticVariables.sv_iInitialLevel);
		Engine.Run(1);
		Assert.Equal(_sprite == null ? 0 : 1, Scale("Badge"));
		if(_sprite != null) {Assert.Equal(_sprite, Image("Badge").sprite.name);}
	}

	[Fact]
	public void PlayingTheLevelInViewLoadsItThroughTheLoadingPage()
	{
		PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, 7);
		Load("LevelSelection", 3);
		Program.Click("LevelSelectionManager", "ThemeLoad");
		// The scene changes inside the click, before any frame runs; level 7 is the one in view
		// after the load.
		Assert.Equal("LoadScene", Engine.scene);
		Assert.Equal(7, StaticVariables.sv_ilevelSelected);
		Assert.Equal(1, StaticVariables.sv_iThemeNumber);
		// LoadSceneAsync adds 0.02 a frame and holds at 0.9 after 45 frames (0.75 s) until
		// activation is allowed; the bar is expected to be empty at 1.9 s and partly filled at 2.4
		// s.
		Engine.Run(1.9f);
		Assert.Equal(0, Image("ProgressBar").fillAmount);
		Engine.Run(0.5f);
		Assert.InRange(Image("ProgressBar").fillAmount, 0.01f, 0.99f);
		Engine.Run(1);
		Assert.Equal("Game_Theme_1", Engine.scene);
	}

	[Fact]
	public void ThemeLoadOutsideTheLevelsKeepsTheEarlierChoiceAndLoadsNothing()
	{
		Load("LevelSelection", 0);
		StaticVariables.sv_iThemeNumber = 0;
		StaticVariables.sv_ilevelSelected = 3;
		// Level 26 is past the last of 25, so ThemeLoad is expected to keep level 3 and load
		// nothing.
		StaticVariables.sv_iInitialLevel = 26;
		LevelSelectionManager.staticscript.ThemeLoad();
		Assert.Equal(3, StaticVariables.sv_ilevelSelected);
		Assert.Equal("LevelSelection", Engine.scene);
	}

	[Fact]
	public void StoreComesInAndGoesOut()
	{
		Load("LevelSelection", 3);
		Program.Click("LevelSelectionManager", "StoreIn");
		Engine.Run(2);
		Assert.Equal(0, Scale("LevelList"));
		Assert.Equal(Vector3.zero, Position("StorePanel"));
		Assert.Equal(1, Image("StoreAlpha").color.a);
		Assert.Equal(1, Scale("CloseStore"));
		Program.Click("LevelSelectionManager", "StoreOut");
		Engine.Run(2);
		Assert.Equal(1, Scale("LevelList"));
		Assert.Equal(1000, Position("StorePanel").y);
		Assert.Equal(0, Image("StoreAlpha").color.a);
		Assert.Equal(0, Scale("CloseStore"));
	}

	[Fact]
	public void BoughtOffersAreHiddenHereAndOnTheCarScreen()
	{
		Load("LevelSelection", 0.1f);
		Program.Click("LevelSelectionManager", "PurchaseSuccess_Levels");
		Program.Click("LevelSelectionManager", "DisableCarsAndLevelsBtn");
		Assert.All(new[] { "UnlockLevels", "UnlockAllLevels", "UnlockAllCarsAndLevels", "CarScreenUnlockAllCarsAndLevels" }, offer => Assert.False(Find(offer).activeSelf));
	}

	[Theory]
	[InlineData(25, All, All, true, true)]
	[InlineData(24, All, All, false, true)]
	[InlineData(25, "1111111111111111111111110", All, false, true)]
	[InlineData(25, All, "1111111111111111111111110", true, false)]
	public void OwnedOffersAreHiddenOnlyWhenAllTwentyFiveAreOwned(int _level, string _levels, string _vehicles, bool _levelsHidden, bool _carsHidden)
	{
		PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, _level);
		PlayerPrefs.SetString(StaticVariables.sv_LevelSelectionArray, _levels);
		PlayerPrefs.SetString(StaticVariables.sv_prefVehiclesBought, _vehicles);
		Load("LevelSelection", 0.1f);
		Assert.Equal(!_levelsHidden, Find("UnlockLevels").activeSelf);
		Assert.Equal(!_levelsHidden, Find("UnlockAllLevels").activeSelf);
		Assert.Equal(!_carsHidden, Find("UnlockAllCars").activeSelf);
		Assert.Equal(!(_levelsHidden && _carsHidden), Find("UnlockAllCarsAndLevels").activeSelf);
	}

	[Theory]
	[InlineData(2, new[] { 1, 1, 0 })]
	[InlineData(4, new[] { 0, 0, 0 })]
	public void LevelWinPanelGivesMedalsSlidesInPopsAndFades(int _badges, int[] _medals)
	{
		StaticVariables.enum_MenuState = e_MenuState.LevelSelection;
		Load("Game_Theme_1", 0.1f);
		// Badge gets a count and a time as strings; a count of 2 is expected to show bronze and
		// silver, and a count of 4 to show none.
		Program.Click("LevelWin", "Badge", _badges.ToString(), "0.5");
		Program.Click("LevelWin", "SlideInPanel", "0.5");
		Program.Click("LevelWin", "Fade", "0", "0.8");
		Engine.Run(3);
		Assert.Equal(_medals, new[] { "BronzeMedal", "SilverMedal", "GoldMedal" }.Select(medal => (int)Scale(medal)));
		Assert.Equal(Vector3.zero, Position("WinPanel"));
		Assert.Equal(new Vector3(300, -300, 0), Position("Next"));
		Assert.Equal(1, Scale("FbShare"));
		Assert.Equal(e_MenuState.LevelWin, StaticVariables.enum_MenuState);
		Assert.Equal(0.8f, Image("LevelWin").color.a);
	}

	[Fact]
	public void ComebackNotificationsAreScheduledOnTheFirstStartOnly()
	{
		// OneSignal.scheduled is static and never cleared, so only notifications added after this
		// point are counted.
		int before = OneSignal.scheduled.Count;
		Load("Menu", 0);
		Assert.Equal(before + 2, OneSignal.scheduled.Count);
		// send_after is parsed back and compared with now; the notifications are expected 3 and 6
		// days ahead, and the ranges allow for the time the test takes.
		double[] days = OneSignal.scheduled.Skip(before).Select(n => (DateTime.Parse((string)n["send_after"]) - DateTime.UtcNow).TotalDays).ToArray();
		Assert.InRange(days[0], 2.99, 3);
		Assert.InRange(days[1], 5.99, 6);
		Load("Menu", 0);
		Assert.Equal(before + 2, OneSignal.scheduled.Count);
	}

	[Theory]
	[InlineData(true, false, false, 1, 0)]
	[InlineData(false, true, false, 0, 1)]
	[InlineData(false, true, true, 0, -1)]
	[InlineData(true, true, true, 1, 1)]
	public void TextureScrollsWithTimeOnItsAxes(bool _x, bool _y, bool _downToTop, int _xSign, int _ySign)
	{
		Load("Game_Theme_1", 0);
		MaterialOffsetChange scroll = Find("Background").GetComponent<MaterialOffsetChange>();
		scroll.Xaxis = _x;
		scroll.Yaxis = _y;
		scroll.DownToTop = _downToTop;
		Engine.Run(0.5f);
		Vector2 offset = Find("Background").GetComponent<Renderer>().material.mainTextureOffset;
		// Time.time counts every frame since the process began, not just these 0.5 s, so the
		// offset is expected to follow the total time at 0.5 a second, signed per axis.
		Assert.Equal(_xSign * Time.time * 0.5f, offset.x, 4);
		Assert.Equal(_ySign * Time.time * 0.5f, offset.y, 4);
	}
}
