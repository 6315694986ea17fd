/*
 * Saves and restores an object's fields and properties marked with AutoSerializeAttribute through
 * a Hashtable, keyed by the attribute's name or by the member's own name when none is given.
 * ToHash and LoadHash walk the same member list from AutoHashSerializeHelper.GetSerializeInfo, so
 * a key written by one is the key read by the other. Subclasses can reshape the finished table in
 * ToHashOption and read extra data in LoadHashOption, which runs after the marked members are set.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

[AttributeUsage(
    AttributeTargets.Field
    | AttributeTargets.Property,
    AllowMultiple = false,
    Inherited = true
)]
public class AutoSerializeAttribute : Attribute
{
	public AutoSerializeAttribute(string name = null)
    {
        this.name = name;
    }
	public string name { get; private set; }
}

public class AutoHashSerializable : IHashSerializable
{
	public IDictionary ToHash()
	{
		var data = CreateHashSavableMembers();
		return ToHashOption(data);
	}

	protected virtual Hashtable ToHashOption(Hashtable table) { return table; }

	Hashtable CreateHashSavableMembers()
	{
		var data = new Hashtable();
		foreach (var m in AutoHashSerializeHelper.GetSerializeInfo(this))
		{
			var info = m.memberInfo;
			if (info is PropertyInfo)
			{
				var piInfo = (PropertyInfo)info;
				// Hashtable.Add throws if two marked members end up with the same key, for example
				// a field named "score" and a property marked [AutoSerialize("score")].
				data.Add(m.key, piInfo.GetValue(this, null));
			}
			else if (info is FieldInfo)
			{
				var fiInfo = (FieldInfo)info;
				data.Add(m.key, fiInfo.GetValue(this));
			}
		}
		return data;
	}

	public void LoadHash(IDictionary data)
	{
		LoadSavableMembers(data);
		LoadHashOption(data);
	}

	protected virtual void LoadHashOption(IDictionary data) { }

	void LoadSavableMembers(IDictionary data)
	{
		foreach (var m in AutoHashSerializeHelper.GetSerializeInfo(this))
		{
			var info = m.memberInfo;
			if (info is PropertyInfo)
			{
				var piInfo = (PropertyInfo)info;
				// The stored value goes through TypeUtility.ConvertTo with the member's declared
				// type before it is assigned.
				var value = TypeUtility.ConvertTo(data[m.key], piInfo.PropertyType);
				piInfo.SetValue(this, value, null);
			}
			else if (info is FieldInfo)
			{
				var fiInfo = (FieldInfo)info;
				var value = TypeUtility.ConvertTo(data[m.key], fiInfo.FieldType);
				fiInfo.SetValue(this, value);
			}
		}
	}
}

public static class AutoHashSerializeHelper
{
	public class SerializeInfo
	{
		public string key;
		public MemberInfo memberInfo;
	}
	public static IEnumerable<SerializeInfo> GetSerializeInfo(object target)
	{
		var members = TypeUtility.FindMembersByAttribute<AutoSerializeAttribute>(target);
		foreach (var m in members)
		{
			var attribute = m.GetCustomAttributes(true).Where(a => a is AutoSerializeAttribute)
				.Select(a => (AutoSerializeAttribute)a)
				.FirstOrDefault();
			var info = new SerializeInfo();
			// A null name falls back to the member name, so [AutoSerialize] on a field "hp" stores
			// under "hp" and [AutoSerialize("HP")] stores under "HP".
			info.key = attribute.name != null ? attribute.name : m.Name;
			info.memberInfo = m;
			yield return info;
		}
	}
}
