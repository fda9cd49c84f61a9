// The host's part of the game, which Unity and the scene files do in a build: the scenes with
// their objects wired, the frames and the clicks. Art and sound are blank placeholders with a name.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads one command a line from standard input; scenes must be added before LoadScene, which logs
/// an error for a name that was never added.
/// </summary>
public static class Program
{
	public static void Main(string[] _args)
	{
		AddScenes();
		// The first argument names the starting scene, the menu by default; the load enables
		// objects, but nothing moves until a wait command runs frames.
		SceneManager.LoadScene(_args.Length > 0 ? _args[0] : "Menu");
		string line;
		while((line = Console.ReadLine()) != null)
		{
			// Dropping empty entries tolerates repeated spaces; a blank line gives no words and is
			// skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) {continue;}
			switch(words[0])
			{
			// A click line with fewer than three words throws IndexOutOfRangeException; the later
			// words go to Click as strings.
			case "click": Click(words[1], words[2], words.Skip(3).ToArray()); break;
			// The invariant culture makes 0.5 parse the same under any locale; Engine.Run rounds
			// to whole 1/60 s frames, so 0.5 runs 30 frames.
			case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "show": Show(); break;
			case "scene": SceneManager.LoadScene(words[1]); break;
			default: Console.WriteLine("commands: click OBJECT METHOD [ARG...], wait SECONDS, show, scene NAME"); break;
			}
		}
	}

	/// <summary>What a button's onClick does; a coroutine is started as the game starts the win panel.</summary>
	public static void Click(string _object, string _method, params string[] _args)
	{
		// Only an active object can be clicked; where several share the name, the first in scene
		// order is used.
		GameObject target = Engine.objects.FirstOrDefault(o => o.name == _object && o.activeSelf);
		foreach(MonoBehaviour behaviour in target ? target.GetComponents<MonoBehaviour>() : new MonoBehaviour[0])
		{
			// GetMethod without binding flags finds public methods only; the first behaviour with
			// a match takes the call.
			MethodInfo method = behaviour.GetType().GetMethod(_method);
			if(method == null) {continue;}
			// Each string becomes its parameter's type, so "0.5" becomes a float; extra strings
			// are ignored, and too few throw IndexOutOfRangeException.
			object[] args = method.GetParameters().Select((p, i) => Convert.ChangeType(_args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			// An IEnumerator result is a coroutine that has not run yet; StartCoroutine runs it to
			// its first yield at once and schedules the rest.
			if(method.Invoke(behaviour, args) is IEnumerator routine) {behaviour.StartCoroutine(routine);}
			return;
		}
		Console.WriteLine("no active " + _object + " with " + _method);
	}

	static void Show()
	{
		Console.WriteLine("scene " + Engine.scene + " at " + Time.time.ToString("F2") + " s");
		foreach(GameObject o in Engine.objects)
		{
			string line = o.name + (o.activeSelf ? "" : " (inactive)") + " position " + o.transform.localPosition + " scale " + o.transform.localScale;
			Image image = o.GetComponent<Image>();
			Text text = o.GetComponent<Text>();
			Renderer renderer = o.GetComponent<Renderer>();
			AudioSource audio = o.GetComponent<AudioSource>();
			if(image) {line += " image " + (image.sprite ? image.sprite.name : "none") + " alpha " + image.color.a.ToString("F2") + " fill " + image.fillAmount.ToString("F2");}
			if(text) {line += " text \"" + text.text + "\"";}
			if(renderer) {line += " offset " + renderer.material.mainTextureOffset;}
			if(audio) {line += " clip " + (audio.clip ? audio.clip.name : "none") + (audio.isPlaying ? " playing" : "");}
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// Builds a bare named object at (_x, _y, 0) with the same scale on every axis; scale 0 makes
	/// it zero size until a tween grows it.
	/// </summary>
	static GameObject Make(string _name, float _x = 0, float _y = 0, float _scale = 1)
	{
		GameObject o = new GameObject(_name);
		o.transform.localPosition = new Vector3(_x, _y, 0);
		o.transform.localScale = new Vector3(_scale, _scale, _scale);
		return o;
	}

	/// <summary>
	/// During a scene build, AddComponent holds back Awake and OnEnable until Load finishes, so
	/// fields assigned after this call are set before those run.
	/// </summary>
	static T Add<T>(string _name, float _x = 0, float _y = 0, float _scale = 1) where T : Component, new()
	{
		return Make(_name, _x, _y, _scale).AddComponent<T>();
	}

	static Sprite Art(string _name)
	{
		return new Sprite { name = _name };
	}

	/// <summary>
	/// Builders run inside Engine.Load with building set, so SetActive only records a flag, and no
	/// Awake, OnEnable or Start runs until the scene is wired; adding a name again replaces its
	/// builder.
	/// </summary>
	public static void AddScenes()
	{
		SceneManager.AddScene("Menu", () =>
		{
			MenuManager menu = Add<MenuManager>("MenuManager");
			// Because the panel is built inactive at scale 0, the load gives it no Awake or
			// OnEnable; its pop-in runs when it is activated later.
			menu.script_menuUI = Add<MenuPopUpEffects>("MenuUI", 0, 0, 0);
			menu.script_menuUI.gameObject.SetActive(false);
			menu.script_topBar = Add<SlideUI>("TopBar", 0, 900);
			menu.mv_topBarSlide = new Vector3(0, 500, 0);
			menu.script_btmBar = Add<SlideUI>("BottomBar", 0, -900);
			menu.mv_btmBarSlide = new Vector3(0, -500, 0);
			menu.mImg_alpha = Add<Image>("Alpha");
			menu.mImg_alpha.color = new Color(0, 0, 0, 0);
			MenuButtonSlideHandler buttons = Add<MenuButtonSlideHandler>("MenuButtons");
			buttons.mf_animationTime = 1;
			// The buttons start off screen at x 2000; the mv_ fields hold their end points, 400
			// apart.
			buttons.script_moreGames = Add<SlideUI>("MoreGames", 2000, 121);
			buttons.mv_mgPosi = new Vector2(-400, 121);
			buttons.script_store = Add<SlideUI>("Store", 2000, 121);
			buttons.mv_storePosi = new Vector2(0, 121);
			buttons.script_settings = Add<SlideUI>("Settings", 2000, 121);
			buttons.mv_stsPosi = new Vector2(400, 121);
			Add<TitleAnimationHandler>("Title", 0, 300, 0);
			Add<LocalNotification>("LocalNotification");
		});
		SceneManager.AddScene("LevelSelection", () =>
		{
			LevelSelectionManager level = Add<LevelSelectionManager>("LevelSelectionManager");
			level.script_panel = Add<SlideUI>("Panel", 0, 1200);
			level.mv_panelPosi = new Vector2(0, 0);
			level.script_back = Add<SlideUI>("Back", -1500, 450);
			level.mv_backPosi = new Vector2(-850, 450);
			level.script_watchVideo = Add<SlideUI>("WatchVideo", 1500, 450);
			level.m_watchVideoBtnPos = new Vector2(850, 450);
			level.script_storeBtn = Add<SlideUI>("StoreBtn", 1500, 300);
			level.storeBtnPos = new Vector2(850, 300);
			level.script_UnlockLevels = Add<SlideUI>("UnlockLevels", 1500, 150);
			level.mv_UnlockLevelsPosi = new Vector2(850, 150);
			// The unlock animation shares the unlock-levels button's object, so its scaling
			// resizes that button.
			level.script_unlockAnim = level.script_UnlockLevels.gameObject.AddComponent<BuyUnlockAnimation>();
			level.script_more = Add<SlideUI>("More", -1500, -450);
			level.mv_morePosi = new Vector2(-850, -450);
			level.script_select = Add<SlideUI>("Select", 0, -1000);
			level.mv_selectPosi = new Vector2(0, -450);
			level.script_store = Add<SlideUI>("StorePanel", 0, 1000);
			level.mv_store = new Vector2(0, 0);
			// The list starts at scale 0; with 600 between levels, SwipeControl.Update puts it at
			// x = -600 * index, for example -1200 for index 2.
			SwipeControl list = Add<SwipeControl>("LevelList", 0, 0, 0);
			list.mf_levelSpacing = 600;
			level.mg_levelSelectionParent = list.gameObject;
			level.mImg_badge = Add<Image>("Badge", 0, 200, 0);
			level.sprite_bronze = Art("Bronze");
			level.sprite_silver = Art("Silver");
			level.sprite_gold = Art("Gold");
			level.mtext_playerMoney = Add<Text>("Money", 700, 520);
			level.store_unlockAllCarsBtn = Make("UnlockAllCars");
			level.store_unlockAllLevelsBtn = Make("UnlockAllLevels");
			level.store_unlockAllCarsAndLevelsBtn = Make("UnlockAllCarsAndLevels");
			level.Unlockalllevelspopup = Make("UnlockAllLevelsPopup");
			level.mImg_storeAlpha = Add<Image>("StoreAlpha");
			level.mImg_storeAlpha.color = new Color(0, 0, 0, 0);
			level.mImg_closeStore = Add<Image>("CloseStore", 850, 450, 0);
			SoundManager sound = Add<SoundManager>("SoundManager");
			// The music source sits on the sound manager's own object; LevelSelectionPage gives it
			// the clip below and plays it.
			sound.mAudio_music = sound.gameObject.AddComponent<AudioSource>();
			sound.mClip_levelSelection = new AudioClip { name = "LevelSelectionMusic" };
			CarSelectionUIHandler cars = Add<CarSelectionUIHandler>("CarSelection");
			cars.store_unlockAllCarsAndLevelsBtn = Make("CarScreenUnlockAllCarsAndLevels");
		});
		SceneManager.AddScene("LoadScene", () =>
		{
			LoadingPage page = Add<LoadingPage>("LoadingPage");
			page._progressBar = Add<Image>("ProgressBar");
			page._LoadingText = Add<Text>("LoadingText");
		});
		SceneManager.AddScene("Game_Theme_1", () =>
		{
			MaterialOffsetChange background = Add<MaterialOffsetChange>("Background");
			// The renderer supplies the material whose texture offset the tests read.
			background.gameObject.AddComponent<Renderer>();
			background.Yaxis = true;
			LevelWinTween win = Add<LevelWinTween>("LevelWin");
			win.gameObject.AddComponent<Image>().color = new Color(0, 0, 0, 0);
			win.mg_bronze = Make("BronzeMedal", 0, 0, 0);
			win.mg_silver = Make("SilverMedal", 0, 0, 0);
			win.mg_gold = Make("GoldMedal", 0, 0, 0);
			win.mg_fbLike = Make("FbLike", 0, 0, 0);
			win.mg_fbShare = Make("FbShare", 0, 0, 0);
			win.script_Panel = Add<SlideUI>("WinPanel", 0, 1200);
			win.mv_Panel = new Vector2(0, 0);
			win.script_home = Add<SlideUI>("Home", -1500, -300);
			win.mv_home = new Vector2(-300, -300);
			win.script_next = Add<SlideUI>("Next", 1500, -300);
			win.mv_next = new Vector2(300, -300);
			win.script_retry = Add<SlideUI>("Retry", 0, -1000);
			win.mv_retry = new Vector2(0, -300);
		});
	}
}
