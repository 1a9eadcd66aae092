/*
 * Stores the current language as a JSON text and turns keys into strings. Each key is parsed once
 * on its first request and then cached in Texts; setting Localization clears that cache.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public enum LanguageEnum
{
    EN,
    RU,
    UA,
}


public class LocalizationUI
{

    public static Dictionary<string, string> Texts = new Dictionary<string, string>();

    private static string _Localization;
    public static string Localization
    {
        get
        {
            return _Localization;
        }
        set
        {
            _Localization = value;
            // Without this reset, strings already cached for the previous language would keep
            // being returned.
            Texts = new Dictionary<string, string>();
        }
    }

    public static string Request(string text)
    {
        if (Texts.ContainsKey(text))
        {
            return Texts[text];
        }
        else
        {
            string t;
            try
            {
                // The whole JSON is parsed again on every cache miss.
                var n = JSON.Parse(Localization);
                t = n[text];
                Texts.Add(text, t);
                return t;
            }
            catch
            {
                // Any exception, from parsing or from Add, returns a fixed fallback text and
                // caches nothing, so the same key is tried again next time.
                return "в конфиге пусто";
            }
        }
    }
}
