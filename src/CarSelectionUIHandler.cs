/*
 * Holds the car screen's combined-offer button and publishes the enabled instance through
 * staticscript, which is cleared on disable.
 */
using UnityEngine;

public class CarSelectionUIHandler : MonoBehaviour 
{
	//===>Reference
	public static CarSelectionUIHandler staticscript;

	public GameObject store_unlockAllCarsAndLevelsBtn;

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
}
