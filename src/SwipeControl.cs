using UnityEngine;

/// <summary>
/// The level list: keeps its content scrolled to the level in view, the one ThemeLoad plays.
/// </summary>
public class SwipeControl : MonoBehaviour 
{
	//===>Reference
	public static SwipeControl mee;

	// Zero-based index of the level in view, 0 to 24.
	public int currentValue;
	public float mf_levelSpacing;

	void OnEnable()
	{
		if(mee == null)
		{mee = this;}
	}

	void OnDisable()
	{
		if(mee != null)
		{mee = null;}
	}

	void Update()
	{
		transform.localPosition = new Vector3(-currentValue * mf_levelSpacing,transform.localPosition.y,0);
		StaticVariables.sv_iInitialLevel = currentValue + 1;
	}

	public void NextLevel()
	{
		if(currentValue < 24)
		{currentValue++; Swiped();}
	}

	public void PreviousLevel()
	{
		if(currentValue > 0)
		{currentValue--; Swiped();}
	}

	void Swiped()
	{
		LevelSelectionManager.staticscript.mb_userLevelSwipe = true;
		LevelSelectionManager.staticscript.MedalDisplay();
	}
}
