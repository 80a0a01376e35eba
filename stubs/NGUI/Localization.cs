// Stand-in for NGUI's Localization: the chosen language and the languages the game has files for.
using System;
using System.IO;
using UnityEngine;

public static class Localization
{
    public static string language { get; set; } = "English";

    /// <summary>
    /// The names of the .txt files in the Resources folder's Language folder, sorted; null when
    /// that folder is missing.
    /// </summary>
    public static string[] knownLanguages
    {
        get
        {
            string folder = Path.Combine(Resources.Folder, "Language");
            if (!Directory.Exists(folder))
            {
                return null;
            }
            string[] files = Directory.GetFiles(folder, "*.txt");
            string[] names = new string[files.Length];
            for (int i = 0; i < files.Length; i++)
            {
                names[i] = Path.GetFileNameWithoutExtension(files[i]);
            }
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }
    }
}
