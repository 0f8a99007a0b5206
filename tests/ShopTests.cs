/*
 * Drives the shop scene. OpenShop sets the balance when asked, resets the fade flag, loads the
 * scene, runs one frame and checks that no errors were logged. The tests then call button
 * components found through ShopScene and read prefs and texts. Balances, upgrade steps and locks
 * are kept in prefs and checked again after a reload. PurchaseTests covers the store page: product
 * registration, prices cached in StringItemDonate, and purchases which, with
 * StandardPurchasingModule.TestPays on or off, grant no money and no NoAD pref and leave the no-ad
 * offer shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The shop scene: balance, boosts, player and tower upgrades, tabs, Back and Play.</summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Path of the balance text in the shop scene.
    /// </summary>
    const string Money = "Player Money/Text";

    static void OpenShop(int money = -1)
    {
        // A negative money value, the default, leaves the stored balance as it is, so a reload
        // keeps what earlier steps spent.
        if (money >= 0) PrefManager.SetPref(PrefManager.MagazineMoney, money);
        FadeController.isClose = true;
        SceneManager.LoadScene(SceneSwitcher.magazineSceneName);
        EngineHost.Frame();
        Assert.Empty(EngineHost.Errors);
    }

    static SubMagazineBonusButton Boost(string name)
    {
        // Boost buttons are children of the Bonus page, found by name.
        return ShopScene.Page("Bonus").transform.Find(name).GetComponent<SubMagazineBonusButton>();
    }

    [Fact]
    public void Balance_starts_at_the_start_money_and_is_kept()
    {
        // With no money pref, the balance shows StartMoney. Buying the Damage boost costs 150, so
        // the reload shows StartMoney − 150.
        OpenShop();
        Assert.Equal(ShopScene.StartMoney.ToString(), ShopScene.TextAt(Money));
        Boost("Damage").BuyAbilityBonus();

        OpenShop();
        Assert.Equal((ShopScene.StartMoney - 150).ToString(), ShopScene.TextAt(Money));
    }

    [Fact]
    public void Boost_bought_for_coins_is_refused_when_short()
    {
        // With 200 coins and a price of 150, the first buy leaves 50 and raises the count from 1
        // to 2; the second buy is refused and nothing is charged.
        OpenShop(200);
        SubMagazineBonusButton damage = Boost("Damage");
        Assert.Equal("150", damage.priceText.text);
        Assert.Equal("1", damage.numText.text);

        damage.BuyAbilityBonus();
        Assert.Equal("2", damage.numText.text);
        Assert.Equal(2, PrefManager.GetIntPref(PrefManager.BonusDamage));
        Assert.Equal("50", ShopScene.TextAt(Money));

        damage.BuyAbilityBonus();
        Assert.Equal(2, PrefManager.GetIntPref(PrefManager.BonusDamage));
        Assert.Equal(50, PrefManager.GetIntPref(PrefManager.MagazineMoney));
    }

    [Fact]
    public void Boost_is_given_only_for_a_finished_ad()
    {
        // HostReset leaves ads uninitialised, so the first ad request grants nothing and the count
        // stays at 1.
        Advertisement.HostReset();
        OpenShop(0);
        SubMagazineBonusButton speed = Boost("Speed");

        speed.PromoForAbilityBonus();
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.BonusAS));

        // Once ads are initialised, the test ad finishes, the Speed boost count becomes 2 and one
        // watched ad is counted.
        Advertisement.Initialize("test");
        speed.PromoForAbilityBonus();
        Assert.Equal(2, PrefManager.GetIntPref(PrefManager.BonusAS));
        Assert.Equal("2", speed.numText.text);
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.NumWatchAD));
    }

    [Fact]
    public void Player_upgrade_price_doubles_to_step_four_then_grows_by_a_fifth()
    {
        // 100000 coins is enough for every step tried here.
        OpenShop(100000);
        ShopScene.OpenTab("Player");
        SubMagazinePlayerAbilityController player = ShopScene.Page("Player").GetComponent<SubMagazinePlayerAbilityController>();
        Assert.Equal("100", player.pricesText[0].text);
        Assert.Equal("+ 5%", player.bonusText[0].text);

        List<string> prices = new List<string>();
        // Each buy charges the shown price and then shows the next one: 100, 200, 400, 800 and
        // 1600 each double, then 1920 and 2304 are each 1.2 times the one before.
        for (int i = 0; i < 6; i++)
        {
            player.IncreaseBonus(0);
            prices.Add(player.pricesText[0].text);
        }
        Assert.Equal(new[] { "200", "400", "800", "1600", "1920", "2304" }, prices);
        // Six steps of 5% each store 30 in PlayerBonus, while the text shows the next level, 35%.
        Assert.Equal("+ 35%", player.bonusText[0].text);
        Assert.Equal(30, PrefManager.GetIntPref(PrefManager.PlayerBonus, 0));
        // The six prices paid are the ones shown before each buy, from 100 through 1920.
        Assert.Equal(100000 - 100 - 200 - 400 - 800 - 1600 - 1920, PrefManager.GetIntPref(PrefManager.MagazineMoney));

        // Reloaded from the saved steps, the price is the same.
        OpenShop();
        player = ShopScene.Page("Player").GetComponent<SubMagazinePlayerAbilityController>();
        Assert.Equal("2304", player.pricesText[0].text);
    }

    [Fact]
    public void Player_upgrade_stops_at_its_last_step()
    {
        // Slot 2 starts at step 9, one below its last step of 10.
        PrefManager.SetPref(PrefManager.PlayerSteps, 2, 9);
        OpenShop(100000);
        SubMagazinePlayerAbilityController player = ShopScene.Page("Player").GetComponent<SubMagazinePlayerAbilityController>();
        player.IncreaseBonus(2);
        // At the last step, the bonus reads "- MAX" and the price reads "-".
        Assert.Equal("- MAX", player.bonusText[2].text);
        Assert.Equal("-", player.pricesText[2].text);
        int left = PrefManager.GetIntPref(PrefManager.MagazineMoney);

        // A further buy charges nothing and leaves the step at 10.
        player.IncreaseBonus(2);
        Assert.Equal(left, PrefManager.GetIntPref(PrefManager.MagazineMoney));
        Assert.Equal(10, PrefManager.GetIntPref(PrefManager.PlayerSteps, 2));
    }

    [Fact]
    public void Tower_upgrades_are_bought_once_in_order()
    {
        OpenShop(2000);
        ShopScene.OpenTab("Tower_5");
        SubMagazineTowerController tower = ShopScene.Page("Tower_5").GetComponent<SubMagazineTowerController>();

        // Upgrade 1 is refused before upgrade 0 is bought, so the money stays at 2000.
        tower.IncreaseBonus(1);
        Assert.Equal(2000, PrefManager.GetIntPref(PrefManager.MagazineMoney));

        // Upgrade 0 costs 500 and can be bought once: the second call charges nothing and its
        // price turns to "-". The lock on upgrade 1 comes off, while upgrade 2 stays locked.
        tower.IncreaseBonus(0);
        tower.IncreaseBonus(0);
        Assert.Equal(1500, PrefManager.GetIntPref(PrefManager.MagazineMoney));
        Assert.Equal("-", tower.pricesText[0].text);
        Assert.False(tower.Lock[1].activeSelf);
        Assert.True(tower.Lock[2].activeSelf);
        Assert.Equal(1, PrefManager.GetIntPref(PrefManager.TowerBonus, 5, 0));

        // Upgrade 1 costs 1000. Upgrade 2, priced 2000 as the reload shows, is not bought with 500
        // left.
        tower.IncreaseBonus(1);
        Assert.Equal(500, PrefManager.GetIntPref(PrefManager.MagazineMoney));
        tower.IncreaseBonus(2);
        Assert.Equal(500, PrefManager.GetIntPref(PrefManager.MagazineMoney));

        // Saved upgrades unlock the next on the next visit.
        OpenShop();
        tower = ShopScene.Page("Tower_5").GetComponent<SubMagazineTowerController>();
        Assert.False(tower.Lock[2].activeSelf);
        Assert.Equal("-", tower.pricesText[1].text);
        Assert.Equal("2000", tower.pricesText[2].text);
    }

    [Fact]
    public void Tab_opens_its_page_alone_lit_and_named()
    {
        OpenShop();
        // The header starts with the Bonus tab's name, "Boosts".
        Assert.Equal("Boosts", ShopScene.TextAt("Magazine/Header"));

        // Opening a tab shows its page and hides Bonus, lights its tab's on marker and puts its
        // name in the header.
        ShopScene.OpenTab("Tower_0");
        Assert.True(ShopScene.Page("Tower_0").activeSelf);
        Assert.False(ShopScene.Page("Bonus").activeSelf);
        Assert.True(ShopScene.Tab("Tower_0").on.activeSelf);
        Assert.False(ShopScene.Tab("Bonus").on.activeSelf);
        Assert.Equal("Machine gun", ShopScene.TextAt("Magazine/Header"));
    }

    [Fact]
    public void Back_key_returns_to_level_choice()
    {
        OpenShop();
        // Escape works as Back in the shop too, loading the level choice within a limit of 3.
        EngineHost.PressKey(KeyCode.Escape);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == SceneSwitcher.chooseSceneName, 3f));
    }

    [Fact]
    public void Play_goes_to_the_preload_scene()
    {
        OpenShop();
        // LoadGame is the Play action, and it leads to the preload scene.
        ShopScene.Magazine.LoadGame();
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == SceneSwitcher.preloadSceneName, 3f));
    }

    [Fact]
    public void Preload_shows_an_ad_every_second_load_and_activates_the_level()
    {
        // Ads are initialised and the record of shown ads is emptied, so the count checked below
        // starts at 0.
        Advertisement.Initialize("test");
        Advertisement.Shown.Clear();
        PrefManager.SetPref(PrefManager.UnlockLevel, 1);
        PreLoadSceneController.isNeedShowPromo = false;
        // idLevel 0 makes the preload scene go on to "0_level".
        PreLoadSceneController.idLevel = 0;

        for (int load = 0; load < 2; load++)
        {
            SceneManager.LoadScene(SceneSwitcher.preloadSceneName);
            EngineHost.Frame();
            // The text object goes with the scene; its last value stays readable.
            Text text = GameObject.Find("Canvas/Text").GetComponent<Text>();
            HashSet<string> shown = new HashSet<string>();
            // The predicate runs on every frame and collects each progress text seen until the
            // level scene is active.
            Assert.True(EngineHost.RunUntil(() =>
            {
                shown.Add(text.text);
                return SceneManager.GetActiveScene().name == "0_level";
            }, 5f));
            Assert.Contains("0%", shown);
            Assert.Equal("99%", text.text);
            // The first load shows no ad and the second shows one, so the count equals the loop
            // index; the ad shown is "video".
            Assert.Equal(load, Advertisement.Shown.Count);
        }
        Assert.Equal("video", Advertisement.Shown[0]);
    }
}

/// <summary>The store page: products, cached prices, and nothing granted without a valid receipt.</summary>
public class PurchaseTests : GameTest
{
    static Purchaser OpenShop()
    {
        SceneManager.LoadScene(SceneSwitcher.magazineSceneName);
        EngineHost.Frame();
        Assert.Empty(EngineHost.Errors);
        // Returns the Purchaser on the shop's root object, after a load with no logged errors.
        return ShopScene.Root.GetComponent<Purchaser>();
    }

    static void AssertNothingGranted(GameObject noAd)
    {
        // Nothing granted means the balance is still StartMoney, no NoAD pref exists and the no-ad
        // button is still shown.
        Assert.Equal(ShopScene.StartMoney, PrefManager.GetIntPref(PrefManager.MagazineMoney));
        Assert.False(PrefManager.HasPref(PrefManager.NoAD));
        Assert.True(noAd.activeSelf);
    }

    [Fact]
    public void Purchaser_registers_products_and_caches_their_prices()
    {
        // As the boot does: no price is cached yet.
        for (int i = 0; i < 7; i++) PrefManager.SetPref(PrefManager.StringItemDonate, i, "ERROR");
        // Slots 0 to 6 are reset to "ERROR" before the load.
        Purchaser purchaser = OpenShop();
        // 0.3 of run time lets the store finish registering and report prices before they are
        // read.
        EngineHost.RunFor(0.3f);

        Assert.Equal("$0.99", purchaser.itemDonateText[6].text);
        Assert.Equal("$0.99", PrefManager.GetStringPref(PrefManager.StringItemDonate, 0));
        // Slot 2 is left to the scene.
        Assert.Equal("ERROR", PrefManager.GetStringPref(PrefManager.StringItemDonate, 2));

        // The next visit shows the cached prices at once.
        PrefManager.SetPref(PrefManager.StringItemDonate, 5, "5 $");
        purchaser = OpenShop();
        Assert.Equal("5 $", purchaser.itemDonateText[5].text);
    }

    [Fact]
    public void Purchaser_grants_nothing_unpaid_nor_with_a_refused_receipt()
    {
        Purchaser purchaser = OpenShop();
        try
        {
            // Products 0 and 3 are bought first with the test store not paying, then paying; both
            // times nothing is granted.
            purchaser.BuyConsumable(0);
            purchaser.BuyConsumable(3);
            EngineHost.Frame();
            AssertNothingGranted(purchaser.noAdButton);

            StandardPurchasingModule.TestPays = true;
            purchaser.BuyConsumable(0);
            purchaser.BuyConsumable(3);
            EngineHost.Frame();
            AssertNothingGranted(purchaser.noAdButton);
        }
        finally
        {
            // TestPays is turned off again in finally, so later tests do not see a paying store.
            StandardPurchasingModule.TestPays = false;
        }
    }

    [Fact]
    public void DonateTest_registers_with_its_key_and_grants_nothing()
    {
        OpenShop();
        GameObject noAd = ShopScene.Page("Donate").transform.Find("Item_3").gameObject;
        DonateTest donate = new GameObject("DonateTest").AddComponent<DonateTest>();
        // googleKey is passed on to the purchasing builder, which the check reads through
        // UnityPurchasing.LastBuilder.
        donate.googleKey = "AAAA";
        donate.magazineItems = new List<string>(ShopScene.Products);
        donate.noAdButton = noAd;
        donate.unrealButton = ShopScene.Page("Donate").transform.Find("Item_4").gameObject;
        EngineHost.Frame();
        Assert.Equal("AAAA", UnityPurchasing.LastBuilder.googlePublicKey);

        try
        {
            // ByuPurchase 3 is tried unpaid, then paid, and ByuPurchase 0 paid; none of them
            // grants anything.
            donate.ByuPurchase(3);
            EngineHost.Frame();
            AssertNothingGranted(noAd);
            StandardPurchasingModule.TestPays = true;
            donate.ByuPurchase(3);
            EngineHost.Frame();
            donate.ByuPurchase(0);
            EngineHost.Frame();
            AssertNothingGranted(noAd);
        }
        finally
        {
            StandardPurchasingModule.TestPays = false;
        }
    }

    [Fact]
    public void Store_page_hides_offers_already_bought()
    {
        // With NoAD already stored, the no-ad offer on Item_3 is hidden while Item_4 stays shown.
        PrefManager.SetPref(PrefManager.NoAD, 1);
        OpenShop();
        ShopScene.OpenTab("Donate");
        Transform page = ShopScene.Page("Donate").transform;
        Assert.False(page.Find("Item_3").gameObject.activeSelf);
        Assert.True(page.Find("Item_4").gameObject.activeSelf);
        Assert.Equal("Store", ShopScene.TextAt("Magazine/Header"));
    }
}
