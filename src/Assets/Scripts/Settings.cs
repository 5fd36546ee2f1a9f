using UnityEngine;
using System;

//The device's settings the menus lay out and identify themselves by
public static class Settings
{
    //GUI scale: the screen against the 960x640 design size
    public static float Scale
    {
        get { return Math.Min(Screen.width / 960f, Screen.height / 640f); }
    }

    //Screen dots per inch, as the scene sets them
    public static float DPI = 160;

    //Texture name suffix for the screen size ("" for the design size)
    public static string Suffix = string.Empty;

    //This device's id, made once and kept between runs
    public static string DeviceID
    {
        get
        {
            if (!PlayerPrefs.HasKey("DeviceID"))
            {
                PlayerPrefs.SetString("DeviceID", Guid.NewGuid().ToString("N"));
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetString("DeviceID");
        }
    }
}
