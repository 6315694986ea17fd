/*
 * Saves one UTC timestamp, the logout field time, under "field_wave" through DateTimeSerializer. A
 * fresh game sets it to the current UTC time.
 */
using System;
using UnityEngine;
using System.Collections;

public class FieldWaveModel : MonoBehaviour, IModel
{
    public DateTime logoutFieldTime;

    public string GetSaveKey() { return "field_wave"; }

    public void OnInitialize()
    {
        logoutFieldTime = DateTime.UtcNow;
    }

    public object OnSave()
	{
		var dict = new Hashtable();
		dict.Add("logout_field_time", DateTimeSerializer.Serialize(logoutFieldTime));
		return dict;
    }

    public void OnLoad(object source)
    {
        var dict = source as IDictionary;
		logoutFieldTime = DateTimeSerializer.Deserialize(dict["logout_field_time"]);
    }
}
