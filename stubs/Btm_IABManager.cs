// Stand-in for in-app billing, not a store: every purchase answers unpaid and nothing unlocks.
using UnityEngine;

public class Btm_IABManager
{
	public static Btm_IABManager mee = new Btm_IABManager();

	public void BUY(int _product)
	{
		Debug.Log("Billing: purchase of product " + _product + " did not complete; nothing unlocked");
	}
}
