using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Handles coins, product costs, rewarded ads and in-app purchase results. The coin balance lives
/// in PlayerPrefs.
/// </summary>
public class MyStoreHandler : MonoBehaviour, IGSSInAppPurchases
{
    #region Variables

    /// Total Amount of Coins
    private int totalCoins;

    [Header("######### Rewards per Level #########")]

    /// Rewards per Level
    public int[] totalRewardsPerLevel;

    [Header("######### Cost of Product #########")]

    /// Cost of Cars
    public int[] costOfProduct;

    [Header("######### Video Ads Rewards and Coins Packs #########")]

    /// Bool Turns True when user is watching RewardedAds in MyStore
    [SerializeField]
    private bool inMyStoreRewardedAds;

    /// Rewards for user for watching Reward able Ads
    public int videoReward;

    /// Reward for user for buying 1st in app purchase
    public int firstPack;

    /// Reward for user for buying 2nd in app purchase
    public int secondPack;

    /// Reward for user for buying 3rd in app purchase
    public int thirdPack;


    [Header("######### Store Related Buttons #########")]

    /// Button to  Call Remove Ads In App Purchases
    public GameObject RemoveAdsButton;

    /// Button to Call UnlockAll Levels In App Purchases
    public GameObject unlockAllButton;

    /// GameObject containing all In App Purchases Buttons
    public GameObject inAppSheet;

    [Header("######### GSS-INAPPS Script Reference #########")]

    /// Reference of GSS In App Purchase Script
    public GSSInAppPurchases gssInApp;

    /// Instance of this Script
    public static MyStoreHandler myStoreInstance;


 
    #endregion


    /// <summary>
    /// Assigning Instance
    /// </summary>
    private void Awake()
    {
        // The first instance is kept. Any later copy destroys its own GameObject.
        if (MyStoreHandler.myStoreInstance == null)
            MyStoreHandler.myStoreInstance = this;
        else if (myStoreInstance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        // This subscription is paired with the removal in OnDisable, so an inactive store does not
        // receive ad callbacks.
        ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
    }

    /// <summary>
    /// This function turns Buttons off if Removed Ads is Purchased
    /// </summary>
    void Start()
    {
        // A missing key reads as 0, so the button shows until a purchase stores 1.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }

    }

  

    /// <summary>
    /// Multuple Functions for Inner Store manipulations
    /// </summary>

    #region Store Functions

    /// Get Total Coins
    public int getTotalCoins()
    {
        // PlayerPrefs is the source of truth here. The field totalCoins only mirrors the last
        // value written, and an unset key reads as 0.
        int temp = PlayerPrefs.GetInt("totalCoins_Earned");
        return temp;
    }

    /// Set Total Coins
    public void setTotalCoins(int temp)
    {
        totalCoins = temp;
        PlayerPrefs.SetInt("totalCoins_Earned", totalCoins);
    }

    /// Set Coins per Level and Mission
    public int assignCoinsPerLevel(int levelNumber)
    {
        // levelNumber is a zero-based index. A value outside the array throws
        // IndexOutOfRangeException.
        return totalRewardsPerLevel[levelNumber];
    }

    /// Check if Total Coins can be Exchanged for the Product purchase
    private bool returnCheckTotalCoinsForProduct(int productNumber)
    {

        // An equal balance is enough; for example, 500 coins against a cost of 500 passes.
        if (getTotalCoins() >= costOfProduct[productNumber])
        {
            return true;
        }
        return false;
    }

    /// Purchase Product from MyStore
    public bool buyProduct(int productNumber)
    {
        // This only reports affordability. No coins are deducted here.
        if (returnCheckTotalCoinsForProduct(productNumber))
        {
            return true;
        }
        return false;
    }

    /// Return the Cost of product
    public int returnCostOfProduct(int productNumber)
    {
        return (costOfProduct[productNumber]);
    }
    #endregion


    /// <summary>
    /// Functions to Handle Video Ads and Rewarded in MyStore
    /// </summary>
    #region Ads Functions
    /// Show Rewarded Ad To the User
    public void showRewardedAd()
    {
        ConsoliGSSUtills.showRewardedVideo();
    }

    /// Function is called when User has watched Reward able Ads
    private void rewardedAdCompleted()
    {
        // Coins are added only when the flag is set, but the menu coin display is refreshed after
        // every completed ad.
        if (inMyStoreRewardedAds)
        {
            ConsoliGSSUtills.logScreen("Rewarded video ad completed now giving reward of: " + videoReward + " Coins");
            
            // Adds to the stored balance; for example, 200 coins with a videoReward of 50 becomes
            // 250.
            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + videoReward);
        }


        Menus_Script_Handler.msh.updateAllCoins();



    }
    #endregion



    /// <summary>
    /// Function for In App Purchases
    /// </summary>
    #region In App Functions

    public void buyInApp(int temp)
    {
        // temp is an index into gssInApp.SKUS, not a product id.
        handlerIAPItem(gssInApp.SKUS[temp].ID);
    }


    /// Function to Handle In App Purchases
    public void handlerIAPItem(string id)
    {
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    /// Function is Called when a user successfully purchases an inAppPurchase
    public void PurchaseSuccessful(string Id)
    {
        // Every call reads SKUS indices 0 to 6, so the list needs at least seven entries. By
        // index: 0 removes ads, 1 unlocks levels, 2 to 4 are the coin packs, 5 unlocks cars and 6
        // unlocks everything.
        if (Id.Equals(gssInApp.SKUS[0].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: Remove Ads");
            
            ConsoliGSSUtills.removeAds();

            RemoveAdsButton.SetActive(false);

        }

        if (Id.Equals(gssInApp.SKUS[1].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: Unlock All Levels");

            PlayerPrefs.SetInt("unlockLevel", 15);

            Menus_Script_Handler.msh.levelCheck();

        }
        if (Id.Equals(gssInApp.SKUS[2].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully Pack of " + firstPack + " Coins");
         

            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + firstPack);
            Menus_Script_Handler.msh.updateAllCoins();
        }

        if (Id.Equals(gssInApp.SKUS[3].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully Pack of  " + secondPack + " Coins");

            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + secondPack);
            Menus_Script_Handler.msh.updateAllCoins();
        }

        if (Id.Equals(gssInApp.SKUS[4].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully Pack of  " + thirdPack + " Coins");

            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + thirdPack);
            Menus_Script_Handler.msh.updateAllCoins();
        }
        if (Id.Equals(gssInApp.SKUS[5].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: Unlock All Cars");

            // Marks keys Car0 to Car4 as owned.
            for (int i = 0; i < 5; i++)
            {
                PlayerPrefs.SetInt("Car" + i, 1);
            }


        }

        if (Id.Equals(gssInApp.SKUS[6].ID))
        {
            ConsoliGSSUtills.logScreen("In Apps Purchased Successfully: Unlock Everything");

            PlayerPrefs.SetInt("unlockLevel", 10);

            Menus_Script_Handler.msh.levelCheck();
            ConsoliGSSUtills.removeAds();
            RemoveAdsButton.SetActive(false);

            unlockAllButton.SetActive(false);
        }
    }


    /// Internal function used on Restore Button
    public void RestoreButtonClick()
    {
        GSSInAppPurchases.restorePurchases(this);
    }



    /// Function is Culled when User cancelled the In App
    public void PurchaseFailed(string Id)
    {
        if (gssInApp.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }

        if (gssInApp.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");

        }

        if (gssInApp.SKUS[2].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");

        }

        if (gssInApp.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");

        }

        if (gssInApp.SKUS[4].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");

        }

        if (gssInApp.SKUS[5].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");

        }

        if (gssInApp.SKUS[6].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");

        }
        // The purchase sheet is hidden after any failure, including one whose Id matches no SKU.
        inAppSheet.SetActive(false);

    }
    #endregion

}
