/*
 * Runs the main menu. OnEnable registers the singleton and writes default PlayerPrefs values on
 * first run. Start chains the title animation with a slide-in of the menu buttons through
 * MenuButtonSlideHandler, delayed by 1.5 s. BarIn moves the top and bottom bars, BarOut schedules
 * the menu's exit, and SettingsIn fades a shared overlay image through iTween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour 
{

	private delegate void CallFunction();

	//===>Reference
	public static MenuManager staticscript;
	// Visits to the level selection screen; LevelSelectionManager shows the unlock-all popup on the seventh.
	public static int unlockallnum;

	//===>PopEffect GameObjects
    [Header("PopEffect GameObjects")]
    public MenuPopUpEffects script_menuUI;
    public MenuPopUpEffects script_settingsUI;
    public MenuPopUpEffects script_storeUI;


	//===>SlideEffect GameObject
    [Header("SlideEffect GameObject")]
    public SlideUI script_settingsPanel;
    public SlideUI script_store;
    public SlideUI script_topBar;
    public SlideUI script_btmBar;
    public SlideUI script_dailyBonus;
    public SlideUI script_storeItems;


	//===>Slide Effect Positions
    [Header("Slide Effect Positions")]
    public Vector3 mv_settingPanelSlide;
    public Vector3 mv_storePanelSlide;
    public Vector3 mv_topBarSlide;
    public Vector3 mv_btmBarSlide;
    public Vector3 mv_dailyBonus;
    public Vector3 mv_storeItems;


	public Image mImg_alpha;
	public Image mImg_aboutInfo;
	public Image mImg_integerInfo;

	private CallFunction callBack;
	[HideInInspector]
	public bool b_about;



	//===> On enable ,Awake Function
	void OnEnable()
	{
		if(staticscript == null)
		{staticscript = this;}
        // Defaults are written during OnEnable, so later reads of these keys find a value even on
        // a first launch.
        PlayerPrefsSet();
	}

	void OnDisable()
	{
		if(staticscript != null)
		{staticscript = null;}
	}

	// Use this for initialization
	void Start () 
	{
		CallMenuUI();
	}


	void Update () 
	{


	}

	public void CallMenuUI()
	{
		// Even a zero WaitForSeconds suspends the coroutine, so the title animation starts on a
		// later frame rather than inside Start.
		StartCoroutine(MenuIn(0));
	}

	public void BarIn()
	{
		script_topBar.SetSlideValue(1.0f,0.0f,mv_topBarSlide);
		script_btmBar.SetSlideValue(1.0f,0.0f,mv_btmBarSlide);
	}

	public void BarOut()
	{
		// MenuOut runs 0.25 s later and is found by name, so renaming it breaks this call.
		Invoke("MenuOut",0.25f);
	}

	public IEnumerator MenuIn(float _delay) 
	{
		yield return new WaitForSeconds(_delay);
		// Needs TitleAnimationHandler and MenuButtonSlideHandler to be enabled, since both are
		// reached through their static references.
		TitleAnimationHandler.staticscript.ReverseCall();
		StartCoroutine(MenuUIBtn(1.5f));
	}

	public void MenuOut()
	{
		StartCoroutine(script_menuUI.OnExitAnimation(0.15f));
		// The menu UI's exit animation and the button slide-outs start together.
		MenuButtonSlideHandler.staticscript.OutMenuButton(0.6f,0.45f,0.3f,0.15f);
	}

	//===> MenuButtons Animation
	public IEnumerator MenuUIBtn(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		// The menu UI object is activated before the buttons slide, so it is visible while they
		// enter.
		script_menuUI.gameObject.SetActive(true);
		MenuButtonSlideHandler.staticscript.CallMenuButtonSlide(1.5f,0.3f,0.6f,0.9f);
	}


	//================================================SETTINGS===========================================

	public IEnumerator SettingsIn(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		// Raises the overlay alpha to 0.75, which leaves it partly see-through.
		Fade(0f,0.75f);

	}

	public void SettingsOut()
	{
	}


	private void Fade(float _fromvalue,float _toValue)
	{
		// Each tween step calls FadeValue by name on this object, which changes only the overlay's
		// alpha.
		iTween.ValueTo(gameObject,iTween.Hash("from",_fromvalue,"to",_toValue,"time",0.35f,"delay",0.12f,
		"onupdatetarget",this.gameObject,"onupdate","FadeValue","easeType",iTween.EaseType.linear));
	}

	public void FadeValue(float _value)
	{
		mImg_alpha.color = new Color(mImg_alpha.color.r,mImg_alpha.color.g,mImg_alpha.color.b,_value);
	}


	private void SlideInSettings()
	{
	}


	private void SlideOutSettings()
	{
	}

	//Pop Effect
	public void AboutInfoIn()
	{

		if(mImg_integerInfo.GetComponent<iTween>() == null && mImg_aboutInfo.GetComponent<iTween>() == null)
		{
		}
	}

	public void AboutInfoOut()
	{
	}	

	private void Fade(string _functCall ,float _fromvalue,float _toValue)
	{
	}

	public void IntergerInfo(float _value)
	{
	}

	public void AboutInfo(float _value)
	{
	}

	//======STORE======//
	public IEnumerator StoreIn(float _delay)
	{
		yield return new WaitForSeconds(_delay);

	}
	private void SlideInStore()
	{
	}

	public void StoreOut()
	{
	}

	public void SlideOutStore()
	{
	}

	//=====Daily Bonus=======//
	public void DailyBonusIn()//daily bonus removed
	{
	}

	public void DailyBonusOut()
	{
	}
	//===> PlayerPrefs initialisage
	private void PlayerPrefsSet()
	{
        
		// Each key is written only when it is missing, so saved progress is kept. A new player
		// starts at level 1 with no money.
		if(!PlayerPrefs.HasKey(StaticVariables.sv_iprefLevels))
		{PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels,1);}
		if(!PlayerPrefs.HasKey(StaticVariables.sv_iprefMoneyEarned))
		{PlayerPrefs.SetInt(StaticVariables.sv_iprefMoneyEarned,0);}
		// The vehicles string has 25 characters with only the first set to 1.
		// LevelSelectionManager treats a string of all 1s as every vehicle bought.
		if(!PlayerPrefs.HasKey(StaticVariables.sv_prefVehiclesBought))
		{PlayerPrefs.SetString(StaticVariables.sv_prefVehiclesBought,"1000000000000000000000000");}

    }


	public void onDailyBonusClaim()
	{
	}

}
