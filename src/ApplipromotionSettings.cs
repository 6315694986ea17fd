/*
 * Stores AppliPromotion keys and flags in a singleton ScriptableObject and exposes them as
 * strings. AppKey always returns the Android key, and IsValid is true only when that key is
 * non-empty.
 */
using UnityEngine;

using UnityUtility;

/// <summary>
/// AppliPromotionSDK の情報を保存するためのスクリプタブルオブジェクトです。
/// </summary>
public class ApplipromotionSettings : SingletonScriptableObject<ApplipromotionSettings>
{
    [SerializeField]
    bool     debug;
    [SerializeField]
    string   iosAppKey = string.Empty;
    [SerializeField]
    string   androidAppKey = string.Empty;

    [SerializeField]
    bool     conversion = true;

    public bool     IsValid         { get { return ! string.IsNullOrEmpty(AppKey); } }
    public string   AppKey          { get{ return this.androidAppKey; } }
    /// <summary>
    /// Yields lowercase "true" or "false".
    /// </summary>
    public string   Debug           { get { return this.debug.ToString().ToLower(); } }
    public string   Conversion      { get { return this.conversion ? "YES" : "NO"; } }
}
