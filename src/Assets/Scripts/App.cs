using System.Collections.Generic;
using Unibill;

//The game's configuration
public static class App
{
    public static string SystemName = "Menus";
    public static string MultiplayerName = "MenusMultiplayer";
    public static string BundleID = "com.example.menus";

    public static List<IAPProduct> IAPProducts = new List<IAPProduct>
    {
        new IAPProduct { iOSID = BundleID + ".removeads", GoogleID = BundleID + ".removeads", AmazonID = BundleID + ".removeads.amazon", Type = PurchaseType.NonConsumable },
        new IAPProduct { iOSID = BundleID + ".coins", GoogleID = string.Empty, AmazonID = string.Empty, Type = PurchaseType.Consumable },
    };

    public static List<Leaderboard> Leaderboards = new List<Leaderboard>
    {
        new Leaderboard { Name = "Wins" },
        new Leaderboard { Name = "Level" },
    };

    public static List<MoreApp> MoreApps = new List<MoreApp>
    {
        new MoreApp { BundleIDGoogle = "com.example.puzzles", BundleIDAmazon = "com.example.puzzles", ImageName = "Puzzles" },
        new MoreApp { BundleIDGoogle = "com.example.racing", BundleIDAmazon = string.Empty, ImageName = "Racing" },
    };
}

public class IAPProduct
{
    public string iOSID, GoogleID, AmazonID;
    public PurchaseType Type;
}

public class Leaderboard
{
    public string Name;
}
