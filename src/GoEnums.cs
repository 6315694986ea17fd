/*
 * Option sets for tweens: duplicate property handling, log levels, look-at targets, loop modes,
 * shake channels, smoothing, spline curves, tween states and update timing.
 */
using System;

public enum GoDuplicatePropertyRuleType : int {
	None = 0,
	RemoveRunningProperty = 1,
	DontAddCurrentProperty = 2
}

public enum GoLogLevel : int {
	None = 0,
	Info = 1,
	Warn = 2,
	Error = 3
}

public enum GoLookAtType : int {
	None = 0,
	NextPathNode = 1,
	TargetTransform = 2
}

public enum GoLoopType : int {
	RestartFromBeginning = 0,
	PingPong = 1
}

/// <summary>
/// Flags lets Position, Scale and Eulers combine; Position | Eulers is 5.
/// </summary>
[Flags]
public enum GoShakeType : int {
	Position = 1,
	Scale = 2,
	Eulers = 4
}

public enum GoSmoothingType : int {
	Lerp = 0,
	Slerp = 1
}

public enum GoSplineType : int {
	StraightLine = 0,
	QuadraticBezier = 1,
	CubicBezier = 2,
	CatmullRom = 3
}

public enum GoTweenState : int {
	Running = 0,
	Paused = 1,
	Complete = 2,
	Destroyed = 3
}

public enum GoUpdateType : int {
	Update = 0,
	LateUpdate = 1,
	FixedUpdate = 2,
	TimeScaleIndependentUpdate = 3
}
