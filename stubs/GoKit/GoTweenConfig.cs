// Stand-in for GoKit: the fluent tween settings that Go.to takes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
	internal struct Property
	{
		public string name;
		public Vector3 value;
		public bool relative;
	}

	internal readonly List<Property> properties = new List<Property>();
	internal int iterations = 1;
	internal bool pingPong;
	internal GoEaseType easeType;
	internal Action<AbstractGoTween> onUpdateAction;

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(new Property { name = "localScale", value = endValue, relative = isRelative });
		return this;
	}

	/// loopType is src's GoLoopType (src/GoEnums.cs, which this assembly cannot see), so it is taken as an Enum.
	public GoTweenConfig setIterations(int iterations, Enum loopType)
	{
		this.iterations = iterations;
		pingPong = loopType.ToString() == "PingPong";
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig onUpdate(Action<AbstractGoTween> onUpdate)
	{
		onUpdateAction = onUpdate;
		return this;
	}
}
