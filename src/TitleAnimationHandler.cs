/*
 * Publishes the enabled title through staticscript, which is cleared on disable; ReverseCall
 * resets the title to zero size and scales it to full over one second.
 */
using UnityEngine;

public class TitleAnimationHandler : MonoBehaviour 
{
	//===>Reference
	public static TitleAnimationHandler staticscript;

	void OnEnable()
	{
		if(staticscript == null)
		{staticscript = this;}
	}

	void OnDisable()
	{
		if(staticscript != null)
		{staticscript = null;}
	}

	// Brings the menu title in from nothing.
	public void ReverseCall()
	{
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject,iTween.Hash("Scale",Vector3.one,"time",1,"easetype",iTween.EaseType.easeOutBack));
	}
}
