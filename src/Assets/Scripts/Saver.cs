using UnityEngine;

//Saved game values, over PlayerPrefs
public static class Saver
{
    public static int GetInt(string Key)
    {
        return PlayerPrefs.GetInt(Key);
    }

    public static bool GetBoolean(string Key)
    {
        return PlayerPrefs.GetInt(Key) == 1;
    }

    public static void Set(string Key, bool Value)
    {
        PlayerPrefs.SetInt(Key, Value ? 1 : 0);
    }

    public static void Set(string Key, int Value)
    {
        PlayerPrefs.SetInt(Key, Value);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
}
