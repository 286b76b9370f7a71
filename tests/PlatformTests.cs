/*
 * Checks the hub's platform requests through the "[platform]" lines that Host writes to the log.
 * Holding the unlock button opens the sales popup and hides the chest and sound buttons. An unpaid
 * purchase leaves the popup and lock in place, and a paid one stores the NonappConsumabletrue pref
 * and hides the lock. The rate button only fires after one unbroken long hold.
 * AssertHubBackWithLock collects the checks that the popup is gone and the hub takes input again.
 */
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The platform requests from the hub: the hold-to-unlock purchase with its answer, and the
/// hold-to-rate button.
/// </summary>
public class PlatformTests
{
    [Fact]
    public void UnpaidPurchaseKeepsTheLockAndCloseOrBackReturnsToTheHub()
    {
        var log = Play.ToHub();
        // A 3.5 s hold opens the popup, while a 2.5 s hold on the same button, in the rating test,
        // opens nothing.
        Play.Do("hold UnlockBtn 3.5");
        Assert.NotNull(GameObject.Find("SalesPitchUI"));
        Assert.False(Commands.Find("BtnShop").activeSelf);
        Assert.False(Commands.Find("BtnSound").activeSelf);

        Play.Do("tap BuyBtn", "wait 1");
        Assert.Contains("[platform] analytics event: IAP_EndlessFun_UnlockEndlessfun", log.ToString());
        // By default the purchase is answered false, so the popup stays open and no flag is saved.
        Assert.Contains("[platform] purchase request: 1, answer: false", log.ToString());
        Assert.NotNull(GameObject.Find("SalesPitchUI"));
        Assert.False(PlayerPrefs.HasKey("NonappConsumabletrue"));

        Play.Do("tap CloseBtn", "wait 1");
        AssertHubBackWithLock(true);

        // The back key closes the popup; the hub, whose input comes back in the same frame, stays.
        Play.Do("hold UnlockBtn 3.5", "wait 1", "key Escape", "wait 1");
        AssertHubBackWithLock(true);
        Assert.False(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PaidPurchaseSetsTheFlagClosesThePopupAndHidesTheLock()
    {
        Play.ToHub();
        Play.Do("hold UnlockBtn 3.5");
        // Purchases are switched to paid only around the tap and back in finally, so the tests
        // that follow still get the unpaid answer even if the tap throws.
        NativeServices.NativePlatform.SetPurchasesPaidForTests(true);
        try
        {
            Play.Do("tap BuyBtn", "wait 1");
        }
        finally
        {
            NativeServices.NativePlatform.SetPurchasesPaidForTests(false);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("NonappConsumabletrue"));
        AssertHubBackWithLock(false);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SavedFlagHidesTheLockWhenTheHubOpens()
    {
        // The JSON is written to the prefs file before boot, so the hub reads the flag as it
        // opens.
        Play.ToHub("{\"NonappConsumabletrue\": 1}");
        Assert.False(Commands.Find("UnlockBtn").activeSelf);
    }

    [Fact]
    public void RateHoldSendsTheRatingAndAnEarlyReleaseDoesNothing()
    {
        var log = Play.ToHub();
        // Each release resets the countdown, so 2.5 + 1 + 1 seconds of early holds fire nothing.
        Play.Do("hold UnlockBtn 2.5", "hold BtnRateMe 1", "hold BtnRateMe 1", "wait 1");
        Assert.Null(GameObject.Find("SalesPitchUI"));
        Assert.DoesNotContain("[platform] store rating", log.ToString());
        Assert.False(Commands.Find("BtnRateMe/UnlockInfo").activeSelf);
        // After the early releases the label still shows its starting text.
        Assert.Equal("Hold down for 2 seconds", Play.Get<UnityEngine.UI.Text>("BtnRateMe/UnlockInfo/Info").text);

        Play.Do("hold BtnRateMe 3.5");
        // Replace drops carriage returns so the two lines match as one string joined by \n; the
        // match also shows the analytics event is logged just before the rating request.
        Assert.Contains("[platform] analytics event: Rate_Playstorerate_Review&Rating\n[platform] store rating request",
            log.ToString().Replace("\r", ""));
        Assert.Null(GameObject.Find("SalesPitchUI"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>The hub alone, its chest and sound buttons back, input on, the lock as given.</summary>
    static void AssertHubBackWithLock(bool locked)
    {
        Assert.Null(GameObject.Find("SalesPitchUI"));
        Assert.True(Commands.Find("BtnShop").activeSelf);
        Assert.True(Commands.Find("BtnSound").activeSelf);
        // Beyond the buttons being visible, the hub's own input flag must be back on.
        Assert.True(Play.Get<CarnivalAreaGUI>("CarnivalAreaGUI").EnableCanvasInput);
        Assert.Equal(locked, Commands.Find("UnlockBtn").activeSelf);
    }
}
