// Replacement for the OneSignal Unity SDK's push calls, not OneSignal itself: the push service
// can't be had here, so this device's ids are made once and accepted notifications are kept in
// a list of scheduled ones, checked as the service would check them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
	public static List<Dictionary<string, object>> scheduled = new List<Dictionary<string, object>>();
	static string mPlayerId;
	static string mPushToken;

	public static void IdsAvailable(Action<string, string> _idsAvailable)
	{
		if(mPlayerId == null)
		{mPlayerId = Guid.NewGuid().ToString(); mPushToken = Guid.NewGuid().ToString("N");}
		_idsAvailable(mPlayerId, mPushToken);
	}

	public static void PostNotification(Dictionary<string, object> _data, Action<Dictionary<string, object>> _onSuccess, Action<Dictionary<string, object>> _onFailure)
	{
		List<string> errors = new List<string>();
		Dictionary<string, string> contents = _data.GetValueOrDefault("contents") as Dictionary<string, string>;
		List<string> players = _data.GetValueOrDefault("include_player_ids") as List<string>;
		DateTime sendAfter;
		if(contents == null || !contents.ContainsKey("en"))
		{errors.Add("Notification contents must have an English language entry");}
		if(players == null || players.Count == 0)
		{errors.Add("include_player_ids must name at least one player");}
		if(!DateTime.TryParse(_data.GetValueOrDefault("send_after") as string, out sendAfter) || sendAfter <= DateTime.UtcNow)
		{errors.Add("send_after must be a date and time ahead");}
		if(errors.Count > 0)
		{
			_onFailure(new Dictionary<string, object> { ["errors"] = errors });
			return;
		}
		string id = Guid.NewGuid().ToString();
		scheduled.Add(new Dictionary<string, object>(_data) { ["id"] = id });
		Debug.Log("OneSignal: \"" + contents["en"] + "\" scheduled for " + string.Join(", ", players) + " at " + sendAfter.ToString("u"));
		_onSuccess(new Dictionary<string, object> { ["id"] = id });
	}
}
