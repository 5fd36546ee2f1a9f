using UnityEngine;
using System.Collections.Generic;

//Localisation: the strings file in Resources holds one "key=text" a line
public static class Loc
{
    static Dictionary<string, string> Strings;

    public static string L(string Key)
    {
        if (Strings == null)
        {
            Strings = new Dictionary<string, string>();
            TextAsset Asset = (TextAsset)Resources.Load("Strings", typeof(TextAsset));
            if (Asset != null)
                foreach (string Line in Asset.text.Split('\n'))
                    if (Line.Contains("="))
                        Strings[Line.Substring(0, Line.IndexOf('=')).Trim()] = Line.Substring(Line.IndexOf('=') + 1).Trim();
        }
        string Text;
        return Strings.TryGetValue(Key, out Text) ? Text : Key;
    }
}
