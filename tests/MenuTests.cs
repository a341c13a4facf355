/*
 * Checks the menu scene's store scripts end to end. xUnit gives each test a fresh class instance,
 * whose constructor empties the saved prefs, resets the stub store and the reward flag, then loads
 * a scene and runs its first frame. Tests then tap, wait or select armour through MenuScene and
 * read back PlayerPrefs, GUIText values, and button textures or alpha. Parallel runs are off
 * because PlayerPrefs, GoogleIAB, Input and the Engine are static, and PlayerPrefs shares one file
 * in the current folder.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty save and a fresh menu scene, driven as the start drives it.</summary>
public class MenuTests {
    private MenuScene scene;

    public MenuTests() {
        // The scene's load writes first-run defaults, so the save is cleared before the load, not
        // after.
        PlayerPrefs.DeleteAll();
        GoogleIAB.reset();
        // A static flag that no scene load resets, so a test that sets it would otherwise leak
        // into the next one.
        RewardNewBie.Is_InRewardPage = false;
        Load();
    }

    /// <summary>
    /// Tests that change the save call this again, so the new scene's load and first frame read the
    /// change.
    /// </summary>
    private void Load() {
        scene = new MenuScene();
        scene.Frame();
    }

    private string Text(string name) {
        return scene.Find(name).GetComponent<GUIText>().text;
    }

    private GUITexture Button(string name) {
        return scene.Find(name).GetComponent<GUITexture>();
    }

    private bool Shown(string name) {
        return scene.Find(name).activeInHierarchy;
    }

    // The jobs.

    [Fact]
    public void Menu_shows_the_saved_balances_from_the_first_frame() {
        PlayerPrefs.SetInt(MyGameEnums.Total_Cash, 1234);
        PlayerPrefs.SetInt(MyGameEnums.Total_Gold, 56);
        Load();
        // Bullets and health packs were never set, so 50 and 5 are defaults that the loaded scene
        // saved before Get_Prefs read them.
        Assert.Equal(new[] { "1234", "56", "50", "5" }, new[] { Text("Text_Money"), Text("Text_Gold"), Text("Text_Bullets"), Text("Text_HealthPacks") });
    }

    [Fact]
    public void Armour_is_bought_equipped_and_repaired() {
        PlayerPrefs.SetInt(MyGameEnums.Total_Cash, 1500);
        scene.SelectArmour(1);
        scene.Tap("Btn_Buy_Armour");
        Assert.Equal("true", PlayerPrefs.GetString(MyGameEnums.Ul_Armour_Count[1]));
        // Tier 1 costs the full 1500, leaving 0 and a -1500 pop-up; a second tap on the same
        // button then equips instead of buying.
        Assert.Equal(new[] { "0", "-1500" }, new[] { Text("Text_Money"), Text("Text_Up") });
        Assert.Equal("Tex_Equip_Armour", Button("Btn_Buy_Armour").texture.name);

        scene.Tap("Btn_Buy_Armour");
        Assert.Equal(1, PlayerPrefs.GetInt(MyGameEnums.Selected_Armour));
        Assert.Equal("Tex_Equiped_Armour", Button("Btn_Buy_Armour").texture.name);
        Assert.Equal(0.5f, Button("Btn_Fix_Armour").color.a);

        // Strength 0.5 with 750 cash: the repair takes all 750 and restores strength 100, after
        // which the repair button dims to 0.2.
        PlayerPrefs.SetInt(MyGameEnums.Total_Cash, 750);
        PlayerPrefs.SetFloat(MyGameEnums.Armour_Strength[1], 0.5f);
        scene.Tap("Btn_Fix_Armour");
        Assert.Equal(100f, PlayerPrefs.GetFloat(MyGameEnums.Armour_Strength[1]));
        Assert.Equal("0", Text("Text_Money"));
        Assert.Equal(0.2f, Button("Btn_Fix_Armour").color.a);
    }

    [Fact]
    public void Logistics_buys_bullets() {
        PlayerPrefs.SetInt(MyGameEnums.Total_Cash, 200);
        scene.Tap("Logistics0");
        Assert.Equal(70, PlayerPrefs.GetInt(MyGameEnums.Total_Bullets));
        // 200 cash buys 20 bullets on top of the default 50, so the saved total is 70.
        Assert.Equal(new[] { "0", "70", "70", "-200", "+20" },
            new[] { Text("Text_Money"), Text("Text_Bullets"), Text("Text_BulletCount"), Text("Text_Up"), Text("Text_Up2") });
    }

    [Fact]
    public void Cash_store_grants_only_a_paid_purchase() {
        GoogleIAB.listedPrices[InAppPurchaseManager.allSkus[1]] = "$1";
        PlayerPrefs.SetInt(MyGameEnums.Total_Cash, 300);
        scene.Tap("Btn1");
        // Unpaid, the stub store fails the purchase and the cash stays 300.
        Assert.Equal(300, PlayerPrefs.GetInt(MyGameEnums.Total_Cash));
        // The failure queries the inventory again at once, which saves the listed price.
        Assert.Equal("$1", PlayerPrefs.GetString(InAppPurchaseManager.allSkus[1]));

        GoogleIAB.paying = true;
        scene.Tap("Btn1");
        // Paid, Btn1 grants 10000: 300 + 10000 = 10300.
        Assert.Equal(10300, PlayerPrefs.GetInt(MyGameEnums.Total_Cash));
    }

    [Fact]
    public void Unlocks_store_grants_no_ads_guns_and_levels_when_paid() {
        GoogleIAB.paying = true;
        scene.Tap("Noads");
        scene.Tap("Weapons");
        scene.Tap("Levels");
        Assert.Equal("true", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
        Assert.All(Enumerable.Range(1, 9), i => Assert.Equal("true", PlayerPrefs.GetString(MyGameEnums.Ul_Sniper_Count[i])));
        Assert.Equal(21, PlayerPrefs.GetInt(MyGameEnums.Ul_Level1_Count));
    }

    [Fact]
    public void Purchase_manager_saves_prices_and_consumes_owned_purchases_after_five_seconds() {
        // Already saved by the load and first frame, before any price is listed.
        Assert.True(PlayerPrefs.HasKey(InAppPurchaseManager.pricesArrayKey));
        GoogleIAB.listedPrices[InAppPurchaseManager.allSkus[2]] = "$2";
        // A listed product outside allSkus must not be saved as a price.
        GoogleIAB.listedPrices["not.in.allSkus"] = "$9";
        GoogleIAB.paying = true;
        scene.Tap("Btn1");
        // 4.5 s is 72 frames and 0.5 s is 8 more; the owned purchase must survive the first wait
        // and be gone after the second.
        scene.Wait(4.5f);
        Assert.Single(GoogleIAB.owned);
        scene.Wait(0.5f);
        Assert.Equal("$2", PlayerPrefs.GetString(InAppPurchaseManager.allSkus[2]));
        Assert.False(PlayerPrefs.HasKey("not.in.allSkus"));
        Assert.Empty(GoogleIAB.owned);
        Assert.Equal(20, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void Daily_bonus_hides_the_menu_character() {
        scene.Find("DailyBonus").SetActive(true);
        scene.Frame();
        Assert.False(Shown("MenuChar"));
        scene.Find("DailyBonus").SetActive(false);
        scene.Frame();
        Assert.True(Shown("MenuChar"));
    }

    [Fact]
    public void Store_popup_and_daily_bonus_are_hidden_at_start() {
        // Add creates every object active, so something in the loaded scene has hidden these by
        // the end of the first frame.
        Assert.False(Shown("Store_Popup"));
        Assert.False(Shown("DailyBonus"));
    }

    // The rules and error paths the jobs rest on.

    [Fact]
    public void Not_enough_cash_opens_the_store_popup_and_saves_nothing() {
        PlayerPrefs.SetInt(MyGameEnums.Total_Cash, 100);
        scene.SelectArmour(1);
        scene.Tap("Btn_Buy_Armour");
        Assert.True(Shown("Store_Popup"));
        // Reads false rather than empty because the scene saved a default for this tier.
        Assert.Equal("false", PlayerPrefs.GetString(MyGameEnums.Ul_Armour_Count[1]));

        scene.Find("Store_Popup").SetActive(false);
        // Strength 0 makes tier 0 need a repair, which 100 cash cannot pay for.
        PlayerPrefs.SetFloat(MyGameEnums.Armour_Strength[0], 0f);
        scene.SelectArmour(0);
        scene.Tap("Btn_Fix_Armour");
        Assert.True(Shown("Store_Popup"));
        Assert.Equal(0f, PlayerPrefs.GetFloat(MyGameEnums.Armour_Strength[0]));

        scene.Find("Store_Popup").SetActive(false);
        // Logistics0 costs 200, as Logistics_buys_bullets shows, so 100 is not enough.
        scene.Tap("Logistics0");
        Assert.True(Shown("Store_Popup"));
        Assert.Equal(50, PlayerPrefs.GetInt(MyGameEnums.Total_Bullets));
        Assert.Equal(100, PlayerPrefs.GetInt(MyGameEnums.Total_Cash));
    }

    [Fact]
    public void Locked_tier_shows_buy_with_repair_dimmed() {
        scene.SelectArmour(2);
        Assert.Equal("Tex_Buy_Armour", Button("Btn_Buy_Armour").texture.name);
        Assert.Equal(0.2f, Button("Btn_Fix_Armour").color.a);
        Assert.Equal("2500", Text("Text_ArmourPrice"));
    }

    [Fact]
    public void Owned_tier_not_equipped_offers_repair_only_below_strength_one() {
        // Written before Load so that the scene's first-run code sees an existing save.
        PlayerPrefs.SetString(MyGameEnums.Ul_Armour_Count[2], "true");
        PlayerPrefs.SetFloat(MyGameEnums.Armour_Strength[2], 1f);
        Load();
        scene.SelectArmour(2);
        Assert.Equal("Tex_Equip_Armour", Button("Btn_Buy_Armour").texture.name);
        Assert.Equal(0.2f, Button("Btn_Fix_Armour").color.a);
        // Below strength 1 the repair lights up to 0.5 at the next SelectArmour, with no frame run
        // in between.
        PlayerPrefs.SetFloat(MyGameEnums.Armour_Strength[2], 0.9f);
        scene.SelectArmour(2);
        Assert.Equal(0.5f, Button("Btn_Fix_Armour").color.a);
    }

    [Fact]
    public void First_run_defaults_do_not_overwrite_a_save() {
        Assert.Equal("true", PlayerPrefs.GetString(MyGameEnums.Ul_Armour_Count[0]));
        Assert.Equal("false", PlayerPrefs.GetString(MyGameEnums.Ul_Armour_Count[5]));
        Assert.All(MyGameEnums.Armour_Strength, key => Assert.Equal(100f, PlayerPrefs.GetFloat(key)));

        PlayerPrefs.SetString(MyGameEnums.Ul_Armour_Count[0], "false");
        PlayerPrefs.SetString(MyGameEnums.Ul_Armour_Count[5], "true");
        // Each of these keys already exists, so the reload must keep the saved value instead of
        // the default.
        PlayerPrefs.SetFloat(MyGameEnums.Armour_Strength[3], 40f);
        PlayerPrefs.SetInt(MyGameEnums.Selected_Armour, 5);
        PlayerPrefs.SetInt(MyGameEnums.Total_Bullets, 0);
        PlayerPrefs.SetInt(MyGameEnums.Total_HealthPacks, 0);
        Load();
        Assert.Equal("false", PlayerPrefs.GetString(MyGameEnums.Ul_Armour_Count[0]));
        Assert.Equal("true", PlayerPrefs.GetString(MyGameEnums.Ul_Armour_Count[5]));
        Assert.Equal(40f, PlayerPrefs.GetFloat(MyGameEnums.Armour_Strength[3]));
        Assert.Equal(5, PlayerPrefs.GetInt(MyGameEnums.Selected_Armour));
        Assert.Equal(new[] { "0", "0" }, new[] { Text("Text_Bullets"), Text("Text_HealthPacks") });
    }

    [Fact]
    public void Health_pack_item_adds_health_packs() {
        PlayerPrefs.SetInt(MyGameEnums.Total_Cash, 1000);
        // Logistics3 spends all 1000 and leaves the bullet count at the default 50.
        scene.Tap("Logistics3");
        Assert.Equal(10, PlayerPrefs.GetInt(MyGameEnums.Total_HealthPacks));
        Assert.Equal(new[] { "0", "10", "50" }, new[] { Text("Text_Money"), Text("Text_HealthPackCount"), Text("Text_Bullets") });
    }

    [Fact]
    public void Dimmed_button_buys_nothing() {
        PlayerPrefs.SetInt(MyGameEnums.Total_Cash, 1000);
        // Alpha 0.4 marks the button as dimmed; tier 1's repair is also unavailable, since tier 1
        // is not owned by default.
        Button("Logistics0").color = new Color(.5f, .5f, .5f, .4f);
        scene.Tap("Logistics0");
        scene.SelectArmour(1);
        scene.Tap("Btn_Fix_Armour");
        Assert.Equal(1000, PlayerPrefs.GetInt(MyGameEnums.Total_Cash));
        Assert.Equal(50, PlayerPrefs.GetInt(MyGameEnums.Total_Bullets));
    }

    [Fact]
    public void Taps_are_ignored_in_the_reward_page() {
        // While the reward page is open, none of the three stores may spend cash, add bullets or
        // start a purchase.
        RewardNewBie.Is_InRewardPage = true;
        GoogleIAB.paying = true;
        PlayerPrefs.SetInt(MyGameEnums.Total_Cash, 1000);
        foreach (string name in new[] { "Logistics0", "Btn1", "Noads" }) {
            scene.Tap(name);
        }
        Assert.Equal(1000, PlayerPrefs.GetInt(MyGameEnums.Total_Cash));
        Assert.Equal(50, PlayerPrefs.GetInt(MyGameEnums.Total_Bullets));
        Assert.Empty(GoogleIAB.owned);
    }

    [Fact]
    public void Press_released_on_another_button_buys_nothing() {
        PlayerPrefs.SetInt(MyGameEnums.Total_Cash, 2000);
        // A press on one button and a release on another must not count as a tap on either.
        scene.Press("Logistics0");
        scene.Release("Logistics1");
        scene.SelectArmour(1);
        scene.Press("Btn_Buy_Armour");
        scene.Release("Btn_Fix_Armour");
        Assert.Equal(2000, PlayerPrefs.GetInt(MyGameEnums.Total_Cash));
        Assert.Equal("false", PlayerPrefs.GetString(MyGameEnums.Ul_Armour_Count[1]));
    }

    [Fact]
    public void Paid_purchase_of_an_unknown_product_is_consumed() {
        GoogleIAB.paying = true;
        // Called directly, with no frame run: the purchase handler must consume an unknown product
        // at once.
        GoogleIAB.purchaseProduct("unknown.product");
        Assert.Empty(GoogleIAB.owned);
    }

    [Fact]
    public void Daily_bonus_under_a_hidden_parent_counts_as_hidden() {
        // Page is made outside MenuScene, so Find and Screen never list it; it serves only as
        // DailyBonus's parent.
        GameObject page = new GameObject("Page");
        scene.Find("DailyBonus").transform.parent = page.transform;
        scene.Find("DailyBonus").SetActive(true);
        scene.Frame();
        Assert.False(Shown("MenuChar"));
        // Hiding the parent makes DailyBonus inactive in the hierarchy, though its own flag is
        // still true.
        page.SetActive(false);
        scene.Frame();
        Assert.True(Shown("MenuChar"));
    }
}
