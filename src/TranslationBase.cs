using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

/// <summary>
/// The translation table, shipped as the text asset Resources/Translations.txt (one KEY=text a
/// line) and loaded once.
/// </summary>
public class TranslationBase : MonoBehaviour
{
    public static TranslationBase Instance;

    private static Dictionary<string, string> s_table;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The text for key, or defaultText (the key when none is given) when the table lacks it.
    /// </summary>
    public static string Translate(string key, string defaultText = null)
    {
        if (s_table == null)
        {
            s_table = new Dictionary<string, string>();
            using (StreamReader reader = new StreamReader(typeof(TranslationBase).Assembly.GetManifestResourceStream("Game.Resources.Translations.txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int i = line.IndexOf('=');
                    if (i > 0)
                        s_table[line.Substring(0, i)] = line.Substring(i + 1);
                }
            }
        }
        string value;
        return s_table.TryGetValue(key, out value) ? value : string.IsNullOrEmpty(defaultText) ? key : defaultText;
    }

    public string GetTranslationFor(string key)
    {
        return Translate(key);
    }

    public static void SetText(TextMeshProUGUI text, string key, string defaultText = "", params object[] args)
    {
        string value = Translate(key, defaultText);
        text.text = args.Length > 0 ? string.Format(value, args) : value;
    }

    public static void SetTextAlreadyTranslated(TextMeshProUGUI text, string value)
    {
        text.text = value;
    }
}
