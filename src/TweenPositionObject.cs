/*
 * Serializable tween settings holding a target position and a settable start position; the
 * constructor marks the type TweenPosition.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TweenPositionObject : BaseTweenObject
{
	public Vector3 tweenValue;
	private Vector3 _startValue;
	
	public TweenPositionObject ()
	{
		tweenType = TweenType.TweenPosition;
	}
	
	public Vector3 startValue {
		get{
			return this._startValue;
		}
		set { 
			this._startValue = value;
		}
	}
}
