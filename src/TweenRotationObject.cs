/*
 * Serializable tween settings holding a target rotation vector and a settable start; the
 * constructor marks the type TweenRotation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TweenRotationObject : BaseTweenObject
{
	public Vector3 tweenValue;
	private Vector3 _startValue;
	
	public TweenRotationObject ()
	{
		tweenType = TweenType.TweenRotation;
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
