/*
 * On first run, asks OneSignal for this device's ids and, if a push token exists, posts two
 * identical reminder notifications to this player, due three and six days later.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class LocalNotification : MonoBehaviour
{
    private void Awake()
    {
        // The flag is stored right after the call, so later launches skip scheduling even if no
        // token comes back.
        if (!PlayerPrefs.HasKey("setnotii"))
        {
            SetLocalNotification();
            PlayerPrefs.SetInt("setnotii", 1);
        }
    }
    public static void SetLocalNotification()
    {
        OneSignal.IdsAvailable((userId, pushToken) =>
        {
            // Without a push token nothing is posted, and this run's attempt is not repeated.
            if (pushToken != null)
            {
                Dictionary<string, object> notification = new Dictionary<string, object>();
                notification["contents"] = new Dictionary<string, string>()
                {
                { "en", "Come Back We Are Waiting For You" }
                };
                notification["include_player_ids"] = new List<string>() { userId };
				// Send time is the current UTC time plus three days, written with the "U" format.
				notification["send_after"] = System.DateTime.Now.ToUniversalTime().AddDays(3).ToString("U");
                OneSignal.PostNotification(notification, (responseSuccess) => {
                 }, (responseFailure) => {
                 });
				Dictionary<string, object> notification2 = new Dictionary<string, object>()
                {
					["contents"] = new Dictionary<string, string>()
                {
					{ "en", "Come Back We Are Waiting For You" }
                }
				,
					["include_player_ids"] = new List<string>() { userId }
				};
				// Same message as the first notification, offset six days instead of three.
				notification2["send_after"] = System.DateTime.Now.ToUniversalTime().AddDays(6).ToString("U");
				OneSignal.PostNotification(notification2, (responseSuccess) =>
				{
				}, (responseFailure) =>
				{
				});
			}
        });
    }
	public static string timeT = "timeT";
}
