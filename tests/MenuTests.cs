using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The store, the menu and the loading screen.</summary>
public class MenuTests
{
    readonly Level level = Level.Build();
    MyStoreHandler store => level.store;

    public MenuTests() => Level.Run(0.1f);

    [Fact]
    public void Coins_AreKeptInPlayerPrefs_WithRewardsPerLevel_CostAndTheAffordCheck()
    {
        store.setTotalCoins(store.assignCoinsPerLevel(2));
        Assert.Equal(200, PlayerPrefs.GetInt("totalCoins_Earned"));
        store.setTotalCoins(1500);
        Assert.True(store.buyProduct(1));
        Assert.False(store.buyProduct(2));
        Assert.Equal(3000, store.returnCostOfProduct(2));
    }

    [Fact]
    public void RewardedAd_AddsItsCoins_AndTheMenuShowsThem()
    {
        Assert.Equal("0", level.coinsText.text);
        store.showRewardedAd();
        Assert.Equal(50, store.getTotalCoins());
        Assert.Equal("50", level.coinsText.text);
    }

    [Fact]
    public void InAppPurchase_IsUnpaid_FailsAndClosesTheSheet()
    {
        store.buyInApp(2);
        Assert.False(store.inAppSheet.activeSelf);
        Assert.Equal(0, store.getTotalCoins());
    }

    [Fact]
    public void EachPurchaseReportedSuccessful_GivesItsReward()
    {
        var ids = store.gssInApp.SKUS.Select(sku => sku.ID).ToArray();
        Assert.Equal(new[] { true, false, false }, level.menu.levelButtons.Select(b => b.interactable));
        store.PurchaseSuccessful(ids[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.False(store.RemoveAdsButton.activeSelf);
        store.PurchaseSuccessful(ids[1]);
        Assert.Equal(15, PlayerPrefs.GetInt("unlockLevel"));
        Assert.All(level.menu.levelButtons, b => Assert.True(b.interactable));
        store.PurchaseSuccessful(ids[2]);
        store.PurchaseSuccessful(ids[3]);
        store.PurchaseSuccessful(ids[4]);
        Assert.Equal("8500", level.coinsText.text);
        store.PurchaseSuccessful(ids[5]);
        Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(1, PlayerPrefs.GetInt("Car" + i)));
        store.PurchaseSuccessful(ids[6]);
        Assert.Equal(10, PlayerPrefs.GetInt("unlockLevel"));
        Assert.False(store.unlockAllButton.activeSelf);
    }

    [Fact]
    public void RemoveAdsButton_IsHiddenAtStart_OnceBought()
    {
        Assert.True(store.RemoveAdsButton.activeSelf);
        var again = Level.Build();
        PlayerPrefs.SetInt("RemoveAds", 1);
        Level.Run(0.1f);
        Assert.False(again.store.RemoveAdsButton.activeSelf);
    }

    [Fact]
    public void Hints_ChangeEveryTwoSeconds_NeverTheSameTwiceInARow()
    {
        level.loadingScreen.SetActive(true);
        Level.Run(1);
        for (int i = 0; i < 10; i++)
        {
            string shown = level.hintText.text;
            Assert.StartsWith("Hint: ", shown);
            Level.Run(2);
            Assert.NotEqual(shown, level.hintText.text);
        }
    }

    [Fact]
    public void SingleHint_IsShownWithoutHangingTheLoadingScreen()
    {
        level.hintText.GetComponent<Hint_Populate_Data>().hint_data = new[] { "Only one" };
        level.loadingScreen.SetActive(true);
        Level.Run(5);
        Assert.Equal("Hint: Only one", level.hintText.text);
    }

    [Fact]
    public void HintsOff_ShowNothing()
    {
        Hint_Populate_Data.enableHints = false;
        level.loadingScreen.SetActive(true);
        Level.Run(1);
        Assert.Null(level.hintText.text);
    }

    [Fact]
    public void Spinner_TurnsAboutZByRotationSpeed_EitherWay()
    {
        level.loadingScreen.SetActive(true);
        Level.Run(1);
        Assert.Equal(90, level.spinner.transform.eulerAngles.z, 0.1);
        level.spinner.counterClock = true;
        Level.Run(0.5f);
        Assert.Equal(45, level.spinner.transform.eulerAngles.z, 0.1);
    }
}
