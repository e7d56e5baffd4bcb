/*
 * Declares enums, delegates and one interface shared across the program: import and winding
 * settings, per-frame flags, tween and ease kinds, touch finger states, touch callback signatures,
 * progress bar flags and a drag hit-test contract.
 */
using System;
using UnityEngine;

// 2D animation
public enum Animation2DImportSettings
{
	Simple,
    UseLocalTransfromation
};

// Winding mode
public enum WindingMode
{
	CCW				= 0x0,
	CW				= 0x1
};

// Frame flags
[System.Flags]
public enum FrameFlags
{
	/// <summary>
	/// Unlike WindingMode, where CCW is 0, each winding here has its own bit, so a FrameFlags value
	/// of 0 carries neither winding.
	/// </summary>
	WindingCCW		= 1 << 0,
	WindingCW		= 1 << 1
};

// Animation
// Event handler to get when playing was stopped
public delegate void Animation2DEventHandler(Animation2D source);

// Enumeration for all tween types.
public enum TweenType
{
	TweenPosition,
	TweenRotation,
	TweenAlpha
}

//================================================================================
// CONTROLS SECTION
//================================================================================
// Enumeration for Ease
public enum Ease
{
	Linear,
	EaseInQuad,
	EaseOutQuad,
	EaseInOutQuad,
	EaseOutInQuad,
	EaseInCubic,
	EaseOutCubic,
	EaseInOutCubic,
	EaseOutInCubic,
	EaseInQuart,
	EaseOutQuart,
	EaseInOutQuart,
	EaseOutInQuart,
	EaseInQuint,
	EaseOutQuint,
	EaseInOutQuint,
	EaseOutInQuint,
	EaseInSine,
	EaseOutSine,
	EaseInOutSine,
	EaseOutInSine,
	EaseInExpo,
	EaseOutExpo,
	EaseInOutExpo,
	EaseOutInExpo,
	EaseInCirc,
	EaseOutCirc,
	EaseInOutCirc,
	EaseOutInCirc,
	EaseInElastic,
	EaseOutElastic,
	EaseInOutElastic,
	EaseOutInElastic,
	EaseInBack,
	EaseOutBack,
	EaseInOutBack,
	EaseOutInBack,
	EaseInBounce,
	EaseOutBounce,
	EaseInOutBounce,
	EaseOutInBounce
};

[System.Serializable]
public enum FingerState
{
	/// <summary>
	/// Disabled is set to -1, so the members after it count up from 0: Idle 0, FingerDown 1, Ended
	/// 2, FingerMove 3.
	/// </summary>
	Disabled = -1,
	Idle,
	FingerDown,
	Ended,
	FingerMove
}

public delegate void ObserverColliderTouchEventHandler(ObserverTouch touch);
public delegate void MultiTouchDispatchDelegate();
public delegate void MultiTouchDelegate(ObserverMultiTouch touch);

// Progress bar flags for progress tweak
[System.Flags]
public enum ProgressBarFlags
{
  /// <summary>
  /// These are separate bits and can be combined, for example Horizontal | Increment gives 5.
  /// </summary>
  Horizontal  = 1 << 0,
  Vertical    = 1 << 1,
  Increment   = 1 << 2
};

public interface IDragObserverHitTest
{
	/// <summary>
	/// The position is passed by ref, so an implementation can change the caller's vector as well
	/// as return the hit collider.
	/// </summary>
	ObserverCollider HitTest(ref Vector3 position);
}
