/*
 * Loads key=value lines from the Resources text asset Language/Chinese or Language/English, chosen
 * from the system language and falling back to English if the asset is missing. It fills a
 * dictionary that GetValue reads through a lazily created instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
    private static LocalizationManager _instance;
    private static string language;
    Dictionary<string, string> dic = new Dictionary<string, string>();
    public LocalizationManager()
    {
        
        TextAsset asset = Resources.Load<TextAsset>("Language/" + Language);//这样选择了系统语言会读取对应的语言文本
        if (asset == null)
        {
           asset = Resources.Load<TextAsset>("Language/English");
        }
        // Splitting on both '\r' and '\n' turns each CRLF line ending into an extra empty entry,
        // which the check below skips.
        string[] array = asset.text.Split('\r', '\n');
        foreach (var item in array)
        {
            // Blank lines and lines without '=' are skipped.
            if (string.IsNullOrEmpty(item) || !item.Contains("="))
                continue;
            // Split cuts at every '=', so only the text up to a second '=' is kept: "a=b=c" stores
            // "b" for key "a".
            string[] content = item.Split('=');
            // Add throws on a duplicate key, which aborts the constructor.
            dic.Add(content[0], content[1]);
        }
    }


    public static LocalizationManager GetInstance
    {
        get
        {
            if (_instance == null)
                _instance = new LocalizationManager();

            return _instance;
        }
    }

    public static string Language
    {
        get
        {
            language = Application.systemLanguage.ToString();//先获取系统语言
            // Contains("Chinese") already matches both the Simplified and Traditional names, so
            // both map to "Chinese".
            if (language.Contains("ChineseSimplified") || language.Contains("Chinese") || language.Contains("ChineseTraditional")) //设定中文语言
            {
                language = "Chinese";
            }
            else //设定为英文
            {
                language = "English";
            }
            return language;
        }
    }

    public string GetValue(string key)
    {
        // A missing key yields null, not an exception.
        if (!dic.ContainsKey(key))
            return null;
        string value = null;
        dic.TryGetValue(key, out value);
        return value;

    }

}
