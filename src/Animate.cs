/*
 * Declares the shared animation vocabulary: flag and type enums, plus delegate signatures for
 * easing a float or Vector3 over a duration and for callbacks keyed by an integer id.
 */
using System;
using UnityEngine;

[System.Flags]
public enum AnimationFlags
{
	/// <summary>
	/// EVENT_ONCE is zero, so it cannot be tested with a bitwise AND; it means none of the other
	/// flags is set.
	/// </summary>
	EVENT_ONCE				= 0,
	EVENT_LOOP				= 1 << 0,
	EVENT_HIDE_AFTER_STOPPED	= 1 << 1,
	EVENT_DONT_STOP_WAV		= 1 << 2,
	EVENT_PING_PONG			= 1 << 3,
	EVENT_REWIND			= 1 << 4,
	EVENT_REVERSE			= 1 << 12
};

public enum AnimationType : uint
{
	Normal		= 0,
	Atlas		= 1
};

public enum CloneMode : uint
{
	Default				= 0,
	TheSameMaterial
};

public delegate float EaseFloat (float time, float valueStart, float valueEnd, float duration);
public delegate Vector3 EaseVector3(float time, Vector3 valueStart, Vector3 valueEnd, float duration);

/// <summary>
/// Animating Event handler.
/// </summary>
public delegate void AnimateEventHandler(int id);

/// <summary>
/// Animate event handler invoke.
/// </summary>
public delegate void AnimateInvokeHandler(int id, System.Object param);
