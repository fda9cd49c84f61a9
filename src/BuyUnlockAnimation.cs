using UnityEngine;

public class BuyUnlockAnimation : MonoBehaviour 
{
	// Draws the eye to the unlock-levels buy button: it pops back to full size.
	public void UnlockLevelBtn()
	{
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject,iTween.Hash("Scale",Vector3.one,"time",1,"easetype",iTween.EaseType.easeOutElastic));
	}
}
