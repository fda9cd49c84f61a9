/*
 * Runs the level selection screen. On start it counts visits, hides store purchase buttons whose
 * content the saved PlayerPrefs flag strings show fully bought, and requests rotation ads. It then
 * either opens the unlock-all-levels popup or slides the layout in. UiAllIn and UiAllOut tween the
 * level parent's scale, and iTween's completion callback StateSet then shows the saved star badge
 * for the level SwipeControl is on and sets the menu state. ThemeLoad stores the target scene name
 * in StaticVariables before loading the loading scene. The store methods fade an overlay and slide
 * the store panel in or out while pulling the main layout out or back in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionManager : MonoBehaviour 
{

	//===>Reference
	public static LevelSelectionManager staticscript;

	//===>Script Component
    [Header("Slide UI scripts")]
    public SlideUI script_back;
    public SlideUI script_watchVideo;
    public SlideUI script_storeBtn;
    public SlideUI script_UnlockLevels;
    public SlideUI script_more;
    public SlideUI script_select;
    public SlideUI script_panel;
    public SlideUI script_store;
    public SlideUI script_storeItems;


	//===>Slide Position
	[Header("Slide Position")]
    public Vector2 mv_backPosi;
    public Vector2 m_watchVideoBtnPos;
    public Vector2 storeBtnPos;
    public Vector2 mv_UnlockLevelsPosi;
    public Vector2 mv_morePosi;
    public Vector2 mv_selectPosi;
    public Vector2 mv_panelPosi;
    public Vector2 mv_store;
    public Vector2 mv_storeItems;

	//===>Movement bool
	public GameObject mg_levelSelectionParent;
	/// <summary>
	/// Set outside this class. MedalDisplay acts only while it is true and clears it, so each swipe
	/// refreshes the badge at most once.
	/// </summary>
	public bool mb_userLevelSwipe;

	//===>Level Star Handling
	public Image mImg_badge;
	public Sprite sprite_bronze;
	public Sprite sprite_silver;
	public Sprite sprite_gold;

    public BuyUnlockAnimation script_unlockAnim;

    public Text mtext_playerMoney;
    public GameObject store_NoadsBtn;
    public GameObject store_unlockAllCarsBtn;
    public GameObject store_unlockAllLevelsBtn;
    public GameObject store_unlockAllCarsAndLevelsBtn;
    public GameObject restorebtn;
    public GameObject Unlockalllevelspopup;
    public string WatchVideoValue;
    public Image mImg_storeAlpha;
    public Image mImg_closeStore;




    /// <summary>
    /// When true, Start never opens the unlock-all-levels popup, even on the seventh visit.
    /// </summary>
    public bool isShowingDirectLevelsInApp;

    public Text[] PriceTexts;

    private void OnEnable()
	{
		if(staticscript == null)
		{staticscript = this;}
	}

	private void OnDisable()
	{
		if(staticscript != null)
		{staticscript = null;}
	}

	// Use this for initialization
	void Start ()
    {
        // Counted on every Start of this screen and compared with 7 further down.
        MenuManager.unlockallnum++;
        Unlockalllevelspopup.SetActive(false);


        Btm_AdmobManager.needAutoInterstitial = AdsPageType.upgradeOrLevelSelection;
        GameConfigs2018.mee.showRotationAds(StaticVariables.sv_ilevelSelected, AdsPageType.upgradeOrLevelSelection, false);
        Debug.Log(PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels)+ "levels:::" + PlayerPrefs.GetString(StaticVariables.sv_LevelSelectionArray));

        // Level 25 is the highest level ThemeLoad maps, and the flag string has 25 characters.
        // Reaching level 25 with every flag at 1 therefore hides the level unlock buttons on load.
        if (PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels) == 25)
        {
            if (PlayerPrefs.GetString(StaticVariables.sv_LevelSelectionArray) == "1111111111111111111111111")
            {
                PurchaseSuccess_Levels();
            }
        
        }
    
        // MenuManager's default for this string has only its first character set. When all 25 are
        // 1, the unlock-all-cars store button is hidden.
        if (PlayerPrefs.GetString(StaticVariables.sv_prefVehiclesBought) == "1111111111111111111111111")
        {
            store_unlockAllCarsBtn.SetActive(false);
        }
        // The combined cars-and-levels button is hidden only when both the level check and the
        // vehicle check above hold.
        if (PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels) == 25)
        {
            if (PlayerPrefs.GetString(StaticVariables.sv_LevelSelectionArray) == "1111111111111111111111111")
            {
                if (PlayerPrefs.GetString(StaticVariables.sv_prefVehiclesBought) == "1111111111111111111111111")
                {
                    store_unlockAllCarsAndLevelsBtn.SetActive(false);
                }
            }
        }



		StaticVariables.mCurrentScene = e_SCENE_STATE.LevelSelection;
        if (SoundManager.staticscript != null)
        {
            SoundManager.staticscript.LevelSelectionPage();
        }


        // When the popup opens, UiAllIn is not started here. closeunlockpopup or callunlocklvlbuy
        // starts it, so the layout stays out until the player answers.
        if (MenuManager.unlockallnum == 7 && PlayerPrefs.GetString(StaticVariables.sv_LevelSelectionArray) != "1111111111111111111111111" && !isShowingDirectLevelsInApp)
        {
            Unlockalllevelspopup.SetActive(true);
            MenuManager.unlockallnum = 0;
        }
        else
        {

            StartCoroutine(UiAllIn(0.5f));
        }
        Debug.Log("LevelNumber__________________" + PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels));




        if (!PlayerPrefs.HasKey("onetime")) PlayerPrefs.SetInt("onetime", 1);
    }

    void Update()
    {
        // Money is re-read from PlayerPrefs every frame, so amounts saved by other scripts appear
        // without any notification.
        UpdateMoneyText();
    }
    /// <summary>
    /// Dismisses the popup opened by Start and runs the same slide-in and ad request that Start
    /// skipped.
    /// </summary>
    public void closeunlockpopup()
    {
        StartCoroutine(UiAllIn(0.5f));
        Btm_AdmobManager.needAutoInterstitial = AdsPageType.upgradeOrLevelSelection;
        GameConfigs2018.mee.showRotationAds(StaticVariables.sv_ilevelSelected, AdsPageType.upgradeOrLevelSelection, false);
        Unlockalllevelspopup.SetActive(false);
    }
    /// <summary>
    /// The layout slides in right after BUY is called. Nothing here reads the purchase outcome;
    /// PurchaseSuccess_Levels hides the buttons separately.
    /// </summary>
    public void callunlocklvlbuy()
    {
        Btm_IABManager.mee.BUY(1);
        StartCoroutine(UiAllIn(0.5f));
        Unlockalllevelspopup.SetActive(false);
    }

    public void UpdateMoneyText()
    {
        mtext_playerMoney.text = PlayerPrefs.GetInt(StaticVariables.sv_iprefMoneyEarned).ToString();
    }

	/// <summary>
	/// Brings the screen in over three stages: the panel first, then after _delay the buttons, then
	/// after another 0.25 s the level parent scales up with StateSet as its completion callback.
	/// With _delay 0.5, the parent starts growing 0.75 s after the call.
	/// </summary>
	public IEnumerator UiAllIn(float _delay)
	{
		script_panel.SetSlideValue(1.0f, 0.30f, mv_panelPosi);
		yield return new WaitForSeconds(_delay);
        script_back.SetSlideValue(1.0f, 0.45f, mv_backPosi);
        script_watchVideo.SetSlideValue(1.0f, 0.45f, m_watchVideoBtnPos);
        script_storeBtn.SetSlideValue(1.0f, 0.45f, storeBtnPos);
        script_UnlockLevels.SetSlideValue(1.0f, 0.45f, mv_UnlockLevelsPosi);
        script_more.SetSlideValue(1.0f, 0.60f, mv_morePosi);
		script_select.SetSlideValue(1.0f, 0.60f, mv_selectPosi);
		yield return new WaitForSeconds(0.25f);
		iTween.ScaleTo(mg_levelSelectionParent,iTween.Hash("Scale",Vector3.one,"Time",1,"easetype",iTween.EaseType.easeOutBack,"OnComplete","StateSet","OnCompleteTarget",this.gameObject));
        // Scrolls to the highest level reached, zero-based and capped at 24. For example, saved
        // level 25 gives 24, and saved level 5 gives 4.
        SwipeControl.mee.currentValue = PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels) - 1 >= 24 ? 24 : PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels) - 1;
        ButtonUnlockAnim();
	}

	/// <summary>
	/// Scaling to zero also ends in StateSet, so the badge check and the menu state assignment run
	/// when leaving as well.
	/// </summary>
	public void UiAllOut()
	{
        print("out");
		iTween.ScaleTo(mg_levelSelectionParent,iTween.Hash("Scale",Vector3.zero,"Time",1,"easetype",iTween.EaseType.easeOutBack,"OnComplete","StateSet","OnCompleteTarget",this.gameObject));
	}

	/// <summary>
	/// Relies on staticscript, which is set while this component is enabled.
	/// </summary>
	public void StateSet()
	{
		staticscript.InitialCheck();
		StaticVariables.enum_MenuState = e_MenuState.LevelSelection;
	}

	/// <summary>
	/// Tweens linearly from 0 to _value over 0.5 s after a 0.12 s delay, calling the method named
	/// _funcName on this object with each step. For a _value of 0.8, the call halfway through
	/// receives about 0.4.
	/// </summary>
	public void BarInfo(string _funcName,float _value)
	{
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",_value,"time",0.5f,"delay",0.12f,
		"onupdatetarget",this.gameObject,"onupdate",_funcName,"easeType",iTween.EaseType.linear));	
	}

	//===>Theme Handling
	public void ThemeLoad()
	{
		// Every level from 1 to 25 maps to theme 1 and selects the same level number. Any other
		// sv_iInitialLevel leaves both values unchanged, so the scene choice below then rests on
		// the theme that was already set.
		switch(StaticVariables.sv_iInitialLevel)
		{
        case 1: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 1; break;
        case 2: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 2; break;
        case 3: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 3; break;
        case 4: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 4; break;
        case 5: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 5; break;
        case 6: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 6; break;
        case 7: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 7; break;
        case 8: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 8; break;
        case 9: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 9; break;
        case 10: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 10; break;
        case 11: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 11; break;
        case 12: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 12; break;
        case 13: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 13; break;
        case 14: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 14; break;
        case 15: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 15; break;
        case 16: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 16; break;
        case 17: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 17; break;
        case 18: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 18; break;
        case 19: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 19; break;
        case 20: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 20; break;
        case 21: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 21; break;
        case 22: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 22; break;
        case 23: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 23; break;
        case 24: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 24; break;
        case 25: StaticVariables.sv_iThemeNumber = 1; StaticVariables.sv_ilevelSelected = 25; break;
        }

		// LoadingPage passes sv_sLoadScene to LoadSceneAsync, so it must be assigned before the
		// loading scene opens. A theme number other than 1 or 2 loads nothing.
		if(StaticVariables.sv_iThemeNumber == 1)
		{
		StaticVariables.sv_sLoadScene = "Game_Theme_1";
		SceneManager.LoadScene("LoadScene");
        }
		else if(StaticVariables.sv_iThemeNumber == 2)
		{
		StaticVariables.sv_sLoadScene = "Game_Theme_2";
		SceneManager.LoadScene("LoadScene");
        }

	}

	void InitialCheck()
	{
        // The key joins _levelStarsData with the one-based level, so a currentValue of 4 reads the
        // entry for level 5. Values 1 to 3 pick bronze, silver and gold. Zero, a missing key or
        // any other value keeps the previous sprite and starts no badge tween.
        switch(PlayerPrefs.GetInt(StaticVariables._levelStarsData + (SwipeControl.mee.currentValue + 1).ToString()))
		{
		case 1:
		Debug.Log("Bronze");
		mImg_badge.sprite = sprite_bronze;
		BadgeEffect();
		break;
		case 2:
		Debug.Log("Silver");
		mImg_badge.sprite = sprite_silver;
		BadgeEffect();
		break;
		case 3:
		Debug.Log("Gold");
		mImg_badge.sprite = sprite_gold;
		BadgeEffect();
		break;

		}
	}

	public void MedalDisplay()
	{
		// Consuming the flag here means repeated calls after a single swipe do nothing.
		if(!mb_userLevelSwipe)
		{return;}
		mb_userLevelSwipe = false;
		// Zero scale hides the previous badge. BadgeEffect grows it back only for 1 to 3 stars, so
		// a level with no stars shows no badge.
		mImg_badge.transform.localScale = Vector3.zero;
        switch (PlayerPrefs.GetInt(StaticVariables._levelStarsData + (SwipeControl.mee.currentValue + 1).ToString()))
		{
		case 1:
		mImg_badge.sprite = sprite_bronze;
		BadgeEffect();
		break;
		case 2:
		mImg_badge.sprite = sprite_silver;
		BadgeEffect();
		break;
		case 3:
		mImg_badge.sprite = sprite_gold;

		BadgeEffect();
		break;
		}

	}

	public void BadgeEffect()
	{
		// Bounces the badge from its current scale to full size over 1 s. InitialCheck does not
		// zero the scale first, so a badge already at full size shows no movement.
		iTween.ScaleTo(mImg_badge.gameObject,iTween.Hash("Scale",Vector3.one,"Time",1,"easeType",iTween.EaseType.easeOutBounce));
	}
	public void ButtonUnlockAnim()
	{
        // Runs on every slide-in, since UiAllIn calls it after starting the scale tween.
        script_unlockAnim.UnlockLevelBtn();
	}
	//*************************STORE****************************


	private void Fade(float _fromvalue,float _toValue)
	{
		// Uses the same tween pattern as BarInfo but is fixed to FadeValue and takes 0.35 s after
		// a 0.12 s delay.
		iTween.ValueTo(gameObject,iTween.Hash("from",_fromvalue,"to",_toValue,"time",0.35f,"delay",0.12f,
		"onupdatetarget",this.gameObject,"onupdate","FadeValue","easeType",iTween.EaseType.linear));
	}

	public void FadeValue(float _value)
	{
		// Keeps the overlay's colour and replaces only its alpha.
		mImg_storeAlpha.color = new Color(mImg_storeAlpha.color.r,mImg_storeAlpha.color.g,mImg_storeAlpha.color.b,_value);
	}
	public void StoreIn()
	{
		// Scaling the level parent out also runs StateSet once the tween completes.
		UiAllOut();
		Fade(0,1);	
		script_store.SetSlideValue(1f,0.0f,mv_store);
		// The close button pops in 0.75 s after the store starts to slide.
		iTween.ScaleTo(mImg_closeStore.gameObject,iTween.Hash("Scale",Vector3.one,"Time",1,"delay",0.75f,"easetype",iTween.EaseType.easeOutElastic));
	}

	public void StoreOut()
	{
		StartCoroutine(UiAllIn(0.5f));
		Fade(0.75f,0);	
		// Moves the store panel to a fixed (0, 1000) position rather than a serialized one, while
		// the close button shrinks to zero without delay.
		script_store.SetSlideValue(1f,0.0f,new Vector2(0,1000));
		iTween.ScaleTo(mImg_closeStore.gameObject,iTween.Hash("Scale",Vector3.zero,"Time",1,"delay",0.0f,"easetype",iTween.EaseType.easeOutElastic));


	}
    public void PurchaseSuccess_Levels()
    {
        Debug.Log("unlock all levels  suc");
        // Start calls this when all levels are already unlocked. It hides both the slide button on
        // this screen and its store counterpart.
        script_UnlockLevels.gameObject.SetActive(false);
        store_unlockAllLevelsBtn.SetActive(false);
    
    }
    public void DisableCarsAndLevelsBtn()
    {
        store_unlockAllCarsAndLevelsBtn.SetActive(false);
        // Also hides the car selection screen's copy of the button, which needs
        // CarSelectionUIHandler.staticscript to be set when this runs.
        CarSelectionUIHandler.staticscript.store_unlockAllCarsAndLevelsBtn.SetActive(false);
    }


}
