using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class TypeUtility
{
	/// <summary>
	/// Returns public and non-public instance members carrying T_ATTRIBUTE, including attributes
	/// inherited by the member.
	/// </summary>
	public static MemberInfo[] FindMembersByAttribute<T_ATTRIBUTE>(object target)
		where T_ATTRIBUTE : Attribute
	{
		var type = target.GetType();
		
		var members = type.GetMembers(
			BindingFlags.Instance |
			BindingFlags.Public |
			BindingFlags.NonPublic
		);
		
		var matches = new List<MemberInfo>();
		
		foreach(var member in members) {
			var attrs = member.GetCustomAttributes(typeof(T_ATTRIBUTE), true);
			if (attrs == null || attrs.Length == 0) {
				continue;
			}
			
			matches.Add(member);
		}
		
		return matches.ToArray();
	}
	
	/// <summary>
	/// Returns null and logs the error when conversion fails.
	/// </summary>
	public static object ConvertTo(object data, Type to)
	{
		try {
			if (data is string && to == typeof(Vector3)) {
				return ParseVector3(data.ToString());
			}
			else {
				return Convert.ChangeType(data, to);
			}
		} catch (Exception e) {
			Debug.LogError(e);
			return null;
		}
	}
	
	/// <summary>
	/// Expects a wrapped triple such as "(1,2,3)". The first and last characters are dropped and
	/// the rest is split on commas. Parsing takes dots as decimal marks, whatever the culture.
	/// </summary>
	static Vector3 ParseVector3(string str)
	{
		var ss = str.Substring(1, str.Length - 2).Split(',');
		var x = float.Parse(ss[0], CultureInfo.InvariantCulture);
		var y = float.Parse(ss[1], CultureInfo.InvariantCulture);
		var z = float.Parse(ss[2], CultureInfo.InvariantCulture);
		return new Vector3(x, y, z);
	}
}
