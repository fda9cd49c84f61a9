// Replacement for iTween, the third-party Unity tween script, written from this game's calls and
// not iTween itself: ScaleTo, MoveTo and ValueTo with time, delay, easetype, oncomplete and onupdate.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeOutBounce, easeOutElastic, easeOutQuint }

	string mKind;
	Hashtable mArgs;
	float mElapsed;
	bool mBegun;
	Vector3 mFrom;
	Vector3 mTo;

	public static Hashtable Hash(params object[] _args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for(int i = 0; i < _args.Length; i += 2)
		{hash[_args[i]] = _args[i + 1];}
		return hash;
	}

	public static void ScaleTo(GameObject _target, Hashtable _args) { Launch(_target, "scale", _args); }
	public static void MoveTo(GameObject _target, Hashtable _args) { Launch(_target, "move", _args); }
	public static void ValueTo(GameObject _target, Hashtable _args) { Launch(_target, "value", _args); }

	static void Launch(GameObject _target, string _kind, Hashtable _args)
	{
		// A new tween of the same kind replaces the one running on the object.
		foreach(iTween running in _target.GetComponents<iTween>())
		{
			if(running.mKind == _kind) {Destroy(running);}
		}
		iTween tween = _target.AddComponent<iTween>();
		tween.mKind = _kind;
		tween.mArgs = _args;
	}

	float Number(string _key, float _default)
	{
		return mArgs.ContainsKey(_key) ? Convert.ToSingle(mArgs[_key]) : _default;
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		float delay = Number("delay", 0);
		if(mElapsed < delay)
		{return;}
		if(!mBegun)
		{mBegun = true; Begin();}
		float time = Number("time", 1);
		float done = time > 0 ? Math.Min(1, (mElapsed - delay) / time) : 1;
		Apply(done < 1 ? Ease(done) : 1);
		if(done < 1)
		{return;}
		Destroy(this);
		if(mArgs.ContainsKey("oncomplete"))
		{((mArgs["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)mArgs["oncomplete"]);}
	}

	// The start value is taken when the delay ends.
	void Begin()
	{
		switch(mKind)
		{
		case "scale":
			mFrom = transform.localScale;
			mTo = (Vector3)mArgs["scale"];
			break;
		case "move":
			// The move is applied to localPosition here, unlike iTween's MoveTo, which moves the
			// world position unless islocal is set.
			mFrom = transform.localPosition;
			mTo = mArgs.ContainsKey("position") ? (Vector3)mArgs["position"] : new Vector3(Number("x", mFrom.x), Number("y", mFrom.y), Number("z", mFrom.z));
			break;
		default:
			mFrom = new Vector3(Number("from", 0), 0, 0);
			mTo = new Vector3(Number("to", 0), 0, 0);
			break;
		}
	}

	void Apply(float _eased)
	{
		Vector3 value = _eased == 1 ? mTo : new Vector3(mFrom.x + (mTo.x - mFrom.x) * _eased, mFrom.y + (mTo.y - mFrom.y) * _eased, mFrom.z + (mTo.z - mFrom.z) * _eased);
		if(mKind == "scale")
		{transform.localScale = value;}
		else if(mKind == "move")
		{transform.localPosition = value;}
		else
		{((mArgs["onupdatetarget"] as GameObject) ?? gameObject).SendMessage((string)mArgs["onupdate"], value.x);}
	}

	float Ease(float _t)
	{
		// With no easetype given, this stub eases linearly, unlike iTween, which defaults to
		// easeOutExpo.
		switch(mArgs["easetype"] is EaseType ease ? ease : EaseType.linear)
		{
		case EaseType.easeOutBack:
			_t -= 1;
			return _t * _t * (2.70158f * _t + 1.70158f) + 1;
		case EaseType.easeOutQuint:
			_t -= 1;
			return _t * _t * _t * _t * _t + 1;
		case EaseType.easeOutElastic:
			return (float)(Math.Pow(2, -10 * _t) * Math.Sin((_t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
		case EaseType.easeOutBounce:
			if(_t < 1 / 2.75f) {return 7.5625f * _t * _t;}
			if(_t < 2 / 2.75f) {_t -= 1.5f / 2.75f; return 7.5625f * _t * _t + 0.75f;}
			if(_t < 2.5f / 2.75f) {_t -= 2.25f / 2.75f; return 7.5625f * _t * _t + 0.9375f;}
			_t -= 2.625f / 2.75f;
			return 7.5625f * _t * _t + 0.984375f;
		}
		return _t;
	}
}
