using UnityEngine;
using Unibill;
using Xunit;

public class StoreTests
{
    static string Head(Host Host) { return ((GUIText)Host.Find("PopupHeadText").GetComponent(typeof(GUIText))).text; }

    static void Amazon()
    {
        Menus.RetainedAndroidStorefront = AndroidStorefronts.Amazon;
        Menus.RetrievedAndroidStorefrontThisSession = true;
    }

    [Fact]
    public void AMissingStorefrontFileLogsItsError()
    {
        Make.Scene();
        Menus.RetrievedAndroidStorefrontThisSession = false;
        Menus.AndroidStorefrontPath = "Nowhere";
        Assert.Equal(AndroidStorefronts.Google, Menus.AndroidStorefront());
        Assert.True(Make.Reported("Error: Missing Android storefront designation file. Run Evbebex -> Set Up Platform"));
    }

    [Fact]
    public void BillingIsReadyAndARefusedPurchaseShowsItsPopup()
    {
        var Host = Make.Scene();
        Assert.True(Host.Menus.UnibillIsReady);
        Assert.True(Make.Reported("Message UnibillInitialized"));
        Host.Run("call Purchase removeads");
        Assert.True(Make.Reported("Unibill: purchase com.example.menus.removeads"));
        Assert.Equal("CONNECTING TO STORE", Host.Menus.LoadingText.text);
        Assert.Equal("PURCHASE FAILED", Head(Host));
        Assert.False(Host.Menus.LoadingMenu.activeSelf);
        Assert.False(Host.Menus.AdsHeld);
        Host.Menus.PurchaseFailed(new PurchaseFailedEvent((PurchaseFailureReason)5));
        Assert.Equal("PURCHASE CANCELLED", Head(Host));
        Host.Run("call Restore");
        Assert.Equal("ERROR", Head(Host));
    }

    [Fact]
    public void AnApprovedPurchaseIsSavedAndCompleted()
    {
        var Host = Make.Scene();
        Unibiller.Approve("com.example.menus.removeads");
        Host.Run("call Purchase removeads");
        Assert.True(Saver.GetBoolean("MadePurchase"));
        Assert.True(Make.Reported("Message CompletePurchase(removeads)"));
        Assert.True(Saver.GetBoolean("Purchasedremoveads"));
    }

    [Fact]
    public void PriceOfAKnownItemOrNothingWithItsError()
    {
        var Host = Make.Scene();
        Unibiller.GetPurchasableItemById("com.example.menus.coins").localizedPriceString = "$0.99";
        Assert.Equal("$0.99", Host.Menus.PurchasableItemCost("coins"));
        Assert.Equal(string.Empty, Host.Menus.PurchasableItemCost("gems"));
        Assert.True(Make.Reported("Error: Couldn't find purchaseableitem with ID gems"));
    }

    [Fact]
    public void OnAmazonTheAmazonIdsAndLinksAreUsed()
    {
        Make.Scene();
        Amazon();
        var Host = new Host();
        Assert.NotNull(Unibiller.GetPurchasableItemById("com.example.menus.removeads.amazon"));
        Assert.True(Host.Menus.PlatformUsesOwnNotifications);
        Host.Tap("MORE1");
        Assert.DoesNotContain(Engine.Reports, r => r.StartsWith("Application.OpenURL"));
        Host.Tap("MORE0");
        Assert.True(Make.Reported("Application.OpenURL https://www.amazon.com/gp/mas/dl/android?p=com.example.puzzles"));
        var More = (GUITexture)Host.Find("MORE1").GetComponent(typeof(GUITexture));
        Assert.Equal("MoreRacing", Host.Menus.ProcessMoreImage(More));
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 0.5f), More.color);
    }

    [Fact]
    public void AdsAreFetchedAtStartAndTheVideoAfterItsDelay()
    {
        var Host = Make.Scene();
        Assert.True(Make.Reported("Heyzap: interstitial fetched"));
        Host.Menus.HasRewardedVideos = true;
        Host.Menus.VideoAdCacheDelay = 2;
        Host.Run("call AdCache");
        Assert.False(Make.Reported("Heyzap: rewarded video fetched"));
        Host.Wait(2.5f);
        Assert.True(Make.Reported("Heyzap: rewarded video fetched"));
        Engine.Reports.Clear();
        Host.Menus.ForcedInitialVideoFetch = true;
        Host.Run("call AdCache");
        Host.Wait(1.1f);
        Assert.True(Make.Reported("Heyzap: rewarded video fetched"));
    }
}
