/*
 * Drives the level-complete screen. SlideInPanel brings in the panel and its home, next and retry
 * buttons, then pops the two fb buttons, and their completion sets the menu state to LevelWin.
 * Badge pops one to three medals after a delay, and Fade tweens the alpha of this object's Image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelWinTween : MonoBehaviour 
{
    public static LevelWinTween staticscript;

    [Header("Badge GameObject")]
    public GameObject mg_bronze;
    public GameObject mg_silver;
    public GameObject mg_gold;


    [Header("Fb buttons")]
    public GameObject mg_fbLike;
    public GameObject mg_fbShare;

    [Header("Slide UI")]
    public SlideUI script_Panel;
    public SlideUI script_next;
    public SlideUI script_home;
    public SlideUI script_retry;

    [Header("Slide Position")]
    public Vector2 mv_Panel;
    public Vector2 mv_next;
    public Vector2 mv_home;
    public Vector2 mv_retry;


    Image mImg_alpha;

    void OnEnable () 
    {
        if(staticscript == null)
        {staticscript = this;}
    }

    void OnDisable()
    {
        if(staticscript != null)
        {staticscript = null;}
    }
        

	// Use this for initialization
	void Start () 
    {
        // Fade and FadeValue use this image, so they need Start to have run first.
        mImg_alpha = this.gameObject.GetComponent<Image>();

	}
	
    /// <summary>
    /// Badges accumulate: a value of 2 pops bronze then silver, and 3 adds gold, each starting 0.15
    /// s after the previous one. Any value outside 1 to 3 pops none.
    /// </summary>
    public IEnumerator Badge(int _badgeGive,float _delay)
    {
    	yield return new WaitForSeconds(_delay);
    	switch(_badgeGive)
    	{
			case 1:
			iTween.ScaleTo(mg_bronze,iTween.Hash("Scale",Vector3.one,"time",1,"delay",0.15f,"Easetype",iTween.EaseType.easeOutElastic));
			break;

			case 2:
			iTween.ScaleTo(mg_bronze,iTween.Hash("Scale",Vector3.one,"time",1,"delay",0.15f,"Easetype",iTween.EaseType.easeOutElastic));
			iTween.ScaleTo(mg_silver,iTween.Hash("Scale",Vector3.one,"time",1,"delay",0.30f,"Easetype",iTween.EaseType.easeOutElastic));
			break;

			case 3:
			iTween.ScaleTo(mg_bronze,iTween.Hash("Scale",Vector3.one,"time",1,"delay",0.15f,"Easetype",iTween.EaseType.easeOutElastic));
			iTween.ScaleTo(mg_silver,iTween.Hash("Scale",Vector3.one,"time",1,"delay",0.30f,"Easetype",iTween.EaseType.easeOutElastic));
			iTween.ScaleTo(mg_gold,iTween.Hash("Scale",Vector3.one,"time",1,"delay",0.45f,"Easetype",iTween.EaseType.easeOutElastic));
			break;
    	}
    }

    public void PopFbBtn()
    {
    	iTween.ScaleTo(mg_fbLike,iTween.Hash("Scale",Vector3.one,"time",1,"delay",0.15f,"Easetype",iTween.EaseType.easeOutQuint));
    	// Only the share button's tween carries the callback. Both tweens have the same time and
    	// delay, so the state changes once both have finished.
    	iTween.ScaleTo(mg_fbShare,iTween.Hash("Scale",Vector3.one,"time",1,"delay",0.15f,"Easetype",iTween.EaseType.easeOutQuint,"OnComplete","StateChange","OnCompleteTarget",this.gameObject));
    }

    void StateChange()
    {
    	StaticVariables.enum_MenuState = e_MenuState.LevelWin;
    }

    //Panels Slide
	public IEnumerator SlideInPanel(float _delay)
	{
		script_Panel.SetSlideValue(1.0f,0.15f,mv_Panel);
		yield return new WaitForSeconds(_delay);
		script_home.SetSlideValue(1.0f,0.15f,mv_home);
		script_next.SetSlideValue(1.0f,0.30f,mv_next);
		script_retry.SetSlideValue(1.0f,0.45f,mv_retry);
		// Invoke calls PopFbBtn by name 0.25 s after the buttons start, so renaming that method
		// stops the call without a compile error.
		Invoke("PopFbBtn",0.25f);
	}

	public void Fade(float _fromvalue,float _toValue)
	{
		iTween.ValueTo(this.gameObject,iTween.Hash("from",_fromvalue,"to",_toValue,"time",0.35f,"delay",0.12f,"onupdatetarget",this.gameObject,"onupdate","FadeValue","easeType",iTween.EaseType.linear));
	}

	/// <summary>
	/// Being private is enough, because iTween reaches this method by name as its update message.
	/// </summary>
	private void FadeValue(float _value)
	{
		mImg_alpha.color = new Color(mImg_alpha.color.r,mImg_alpha.color.g,mImg_alpha.color.b,_value);
	}

}
