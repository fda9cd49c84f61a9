/*
 * Pops the object from zero to full scale each time it is enabled; OnExitAnimation, run as a
 * coroutine, waits, shrinks it, then deactivates it through ExitDone.
 */
using System.Collections;
using UnityEngine;

public class MenuPopUpEffects : MonoBehaviour 
{
	// Pops in each time the object is activated.
	void OnEnable()
	{
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject,iTween.Hash("Scale",Vector3.one,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}

	public IEnumerator OnExitAnimation(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		iTween.ScaleTo(gameObject,iTween.Hash("Scale",Vector3.zero,"time",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","ExitDone"));
	}

	void ExitDone()
	{
		gameObject.SetActive(false);
	}
}
