/*
 * Wires a Google Play billing plugin into a Unity scene and stores every result in PlayerPrefs.
 * Start initializes billing, subscribes the private handlers to the plugin's static events, and
 * five seconds later queries inventory for all product IDs in allSkus. The purchase and consume
 * handlers find a product by its index in allSkus and grant rewards by writing PlayerPrefs keys.
 * The inventory handler keeps the SKU list, consumes each owned purchase, and saves each product's
 * price string.
 */
using UnityEngine;
using System.Collections.Generic;



public class InAppPurchaseManager : MonoBehaviour
{
	/// <summary>
	/// Set only by queryInventorySucceededEvent, so it stays null until an inventory query
	/// succeeds.
	/// </summary>
	public static List<GoogleSkuInfo> storeProducts;
	/// <summary>
	/// PlayerPrefsX key under which Start writes a three-element string array.
	/// </summary>
	public static string pricesArrayKey = "pricesArrayKey";
    /// <summary>
    /// Order matters: both reward handlers identify a product by its position here, so reordering
    /// or inserting an entry changes which reward a product grants.
    /// </summary>
    public static string[] allSkus = {
           "com.galnovio.snipershootergunshooting.noads","com.galnovio.snipershootergunshooting.10kcoins" , "com.galnovio.snipershootergunshooting.20kcoins", "com.galnovio.snipershootergunshooting.40kcoins", "com.galnovio.snipershootergunshooting.80kcoins", "com.galnovio.snipershootergunshooting.unlockallguns", "com.galnovio.snipershootergunshooting.unlockalllevels", "com.galnovio.snipershootergunshooting.unlockeverything"
        };
    public static List<string> prices = new List<string>();
	// Use this for initialization
	void Start()
	{
		
			// Runs on every Start, overwriting whatever array was stored under this key before.
			PlayerPrefsX.SetStringArray(pricesArrayKey,new string[]{"1","2","3"});
		string publicKey = "your public key from the Android developer portal here";
		publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		// Billing is initialized here, before the inventory query that the Invoke below schedules.
		GoogleIAB.init (publicKey);
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

		// Invoke looks the method up by its string name, so renaming initQueryInventory stops the
		// query without any compile error.
		Invoke ("initQueryInventory",5f);
	}
	void initQueryInventory ()
	{
        // Results arrive through queryInventorySucceededEvent or queryInventoryFailedEvent, not as
        // a return value.
        GoogleIAB.queryInventory (allSkus);
	}

	#region private

	private void billingSupportedEvent ()
	{
		Debug.Log ("Renlatia billingSupportedEvent");
            
	}

	private void billingNotSupportedEvent (string error)
	{
		Debug.Log ("Renlatia billingNotSupportedEvent: " + error);
	}

	/// <summary>
	/// Matches the product ID against allSkus in order and grants the reward directly. Coin packs
	/// add to Total_Cash, e.g. index 3 on a balance of 5000 gives 45000. Only an ID matching none
	/// of the branches reaches the final else and is consumed.
	/// </summary>
	private void purchaseSucceededEvent (GooglePurchase purchase)
	{
		Debug.Log ("Renlatia purchased Item=" + purchase.productId );
            
            if (purchase.productId == allSkus[0])
            {
                PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            }
            else if (purchase.productId == allSkus[1])
            {
                PlayerPrefs.SetInt (MyGameEnums.Total_Cash, PlayerPrefs.GetInt (MyGameEnums.Total_Cash) + 10000);
            }
            else if (purchase.productId == allSkus[2])
            {
                PlayerPrefs.SetInt (MyGameEnums.Total_Cash, PlayerPrefs.GetInt (MyGameEnums.Total_Cash) + 20000);
			}
            else if (purchase.productId == allSkus[3])
            {
                PlayerPrefs.SetInt (MyGameEnums.Total_Cash, PlayerPrefs.GetInt (MyGameEnums.Total_Cash) + 40000);
			}
            else if (purchase.productId == allSkus[4])
            {
                PlayerPrefs.SetInt (MyGameEnums.Total_Cash, PlayerPrefs.GetInt (MyGameEnums.Total_Cash) + 80000);
			}
			else if(purchase.productId == allSkus[5])
            {
                // Unlocks entries 1 through 9 of Ul_Sniper_Count; entry 0 is left unchanged.
                for (int i = 1; i <= 9; i++)
                {
                    PlayerPrefs.SetString(MyGameEnums.Ul_Sniper_Count[i],"true");
                }
			}
            else if (purchase.productId == allSkus[7])
            {
                // Combines the effects of indexes 5 and 6: the level count set to 21 plus the same
                // nine sniper unlocks.
                PlayerPrefs.SetInt(MyGameEnums.Ul_Level1_Count, 21);
                for (int i = 1; i <= 9; i++)
                {
                    PlayerPrefs.SetString(MyGameEnums.Ul_Sniper_Count[i], "true");
                }
            }
            else if (purchase.productId == allSkus[6])
            {
				PlayerPrefs.SetInt(MyGameEnums.Ul_Level1_Count, 21);
			}
            else if (allSkus.Length > 8 && purchase.productId == allSkus[8])
            {
                // Writes keys Player1 through Player12, each set to 1.
                for (int i = 0; i < 12; i++)
                {
                    string playerNumber = "Player" + (i + 1);
                    PlayerPrefs.SetInt(playerNumber,1);
                }
            }
            else
		GoogleIAB.consumeProduct (purchase.productId);
		}

	private void purchaseFailedEvent (string error, int response)
	{
		Debug.Log ("purchaseFailedEvent: " + error + ", response: " + response);
		 // Re-querying after a failure sends any purchase that is owned but not consumed through
		 // queryInventorySucceededEvent, which consumes it.
		 GoogleIAB.queryInventory (allSkus);
	}

	private void queryInventoryFailedEvent (string error)
	{
		
	}

	/// <summary>
	/// Replaces storeProducts with the new list. Each owned purchase is consumed, which leads to
	/// consumePurchaseSucceededEvent and that handler's rewards. Each price string is saved with
	/// the product ID itself as the PlayerPrefs key.
	/// </summary>
	private void queryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		storeProducts = skus;
		foreach (GooglePurchase purch in purchases) 
		{
			Debug.Log("Renlatia found owned Item Warning..###"+purch.productId);
			GoogleIAB.consumeProduct(purch.productId);
		}
		foreach (GoogleSkuInfo sk in skus) 
		{
            PlayerPrefs.SetString (sk.productId, sk.price);
			Debug.Log("-- Found items prices " + PlayerPrefs.GetString(sk.productId) + " " + sk.productId);
		}
	}

	/// <summary>
	/// Uses its own reward table, separate from purchaseSucceededEvent: indexes 1 to 5 add to the
	/// "Coins" key rather than Total_Cash, e.g. index 2 adds 50. Index 6 writes Player1 through
	/// Player12. An ID matching none of the branches is consumed again.
	/// </summary>
	private void consumePurchaseSucceededEvent (GooglePurchase purchase)
	{
            if (purchase.productId == allSkus[0])
            {
                PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
            }
            else if (purchase.productId == allSkus[1])
            {
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 20);
            }
            else if (purchase.productId == allSkus[2])
            {
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") +50);
            }
            else if (purchase.productId == allSkus[3])
            {
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") +100 );
            }
            else if (purchase.productId == allSkus[4])
            {
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 300);
            }
            else if (purchase.productId == allSkus[5])
            {
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 500);
            }
			else if(purchase.productId == allSkus[6])
            {
                for (int i = 0; i <12; i++)
                {
                    string playerNumber = "Player" + (i + 1);
                    PlayerPrefs.SetInt(playerNumber, 1);
                }
            }
            else
                GoogleIAB.consumeProduct(purchase.productId);
	}

	private void consumePurchaseFailedEvent (string error)
	{
		// Only logs the error and grants nothing.
		Debug.Log ("consumePurchaseFailedEvent: " + error);
        
	}

	#endregion
}
