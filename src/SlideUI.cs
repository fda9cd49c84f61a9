/*
 * Tweens the object to a position in _time after _delay seconds.
 */
using UnityEngine;

public class SlideUI : MonoBehaviour 
{
	public void SetSlideValue(float _time,float _delay,Vector3 _position)
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",_position,"time",_time,"delay",_delay));
	}
}
