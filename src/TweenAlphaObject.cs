/*
 * Serializable tween settings holding a target alpha and a settable start alpha; the constructor
 * marks the type TweenAlpha.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TweenAlphaObject : BaseTweenObject
{
	public float tweenValue;
	private float _startValue;
	
	public TweenAlphaObject ()
	{
		tweenType = TweenType.TweenAlpha;
	}
	
	public float startValue {
		get{
			return this._startValue;
		}
		set { 
			this._startValue = value;
		}
	}
}
