using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>"magazine": the shop's pages (boosts, player upgrades, a page per tower type, store) and its tabs.</summary>
    static void Magazine()
    {
        ShopScene.BuildMagazine();
    }

    /// <summary>"pre_load_game": the loading text that counts up while the level loads.</summary>
    static void PreLoad()
    {
        ShopScene.BuildPreLoad();
    }
}

/// <summary>
/// The shop's and the preload scene's objects. The host has no UI event system: a button's press is
/// the call of the handler the scene wires it to (tabs: ChooseSubMagazine.OpenSubMagazine with the
/// page, then the tab's OpenSubMagazineLight; store items: Purchaser.BuyConsumable(i); "Play":
/// MagazineController.LoadGame; the back key is Escape).
/// </summary>
public static class ShopScene
{
    /// <summary>Purchaser's products by index: 2000, 1200 and 600 coins, no ads, unreal mode, 10000 and 28000 coins.</summary>
    public static readonly string[] Products = { "coins_2000", "coins_1200", "coins_600", "no_ads", "unreal_mode", "coins_10000", "coins_28000" };
    public const int StartMoney = 500;

    // ---- what tests reach

    public static Transform Root { get { return GameObject.Find("Magazine").transform; } }
    public static MagazineController Magazine { get { return Root.GetComponent<MagazineController>(); } }
    /// <summary>A shop page: "Bonus", "Player", "Tower_<type>" or "Donate".</summary>
    public static GameObject Page(string name) { return Root.Find("SubMagazines/" + name).gameObject; }
    public static MagazineChooseButtonController Tab(string page) { return Root.Find("Tabs/" + page).GetComponent<MagazineChooseButtonController>(); }
    public static string TextAt(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

    /// <summary>Presses the tab of a page, as its button does.</summary>
    public static void OpenTab(string page)
    {
        Root.GetComponent<ChooseSubMagazine>().OpenSubMagazine(Page(page));
        Tab(page).OpenSubMagazineLight();
    }

    // ---- the scenes

    public static void BuildMagazine()
    {
        FadeController fade = Obj("Fade", null).AddComponent<FadeController>();
        Label("Text", Obj("Player Money", null).transform);

        GameObject root = Obj("Magazine", null);
        MagazineController magazine = root.AddComponent<MagazineController>();
        magazine.startMoney = StartMoney;
        magazine.fade = fade;
        root.AddComponent<MagazineInterfaceController>().fade = fade;
        Text header = Label("Header", root.transform);
        Transform tabs = Obj("Tabs", root.transform).transform;
        Transform pages = Obj("SubMagazines", root.transform).transform;
        root.AddComponent<ChooseSubMagazine>().subMagazines = pages;

        // Boosts, the page shown first.
        GameObject bonusPage = Page("Bonus", pages, tabs, true);
        SubMagazineAbilityBonuses bonuses = bonusPage.AddComponent<SubMagazineAbilityBonuses>();
        bonuses.magazineName = header;
        bonuses.myName = PageName(bonusPage, "Magazine_Bonus");
        bonuses.bonusButton = new List<SubMagazineBonusButton>();
        foreach (tower_controller.Bonuses bonus in new[] { tower_controller.Bonuses.Damage, tower_controller.Bonuses.Speed })
        {
            GameObject b = Obj(bonus.ToString(), bonusPage.transform);
            SubMagazineBonusButton bb = b.AddComponent<SubMagazineBonusButton>();
            bb.bonus = bonus;
            bb.idAbility = bonus == tower_controller.Bonuses.Damage ? 0 : 1;
            bb.startNumBonus = 1;
            bb.numText = Label("Num", b.transform);
            bb.priceText = Label("Price", b.transform);
            bb.magazine = magazine;
            bonuses.bonusButton.Add(bb);
        }

        // Player upgrades: 0 damage %, 1 fire rate %, 2 money %.
        GameObject playerPage = Page("Player", pages, tabs, false);
        SubMagazinePlayerAbilityController player = playerPage.AddComponent<SubMagazinePlayerAbilityController>();
        player.magazineName = header;
        player.thisMagazineName = PageName(playerPage, "Magazine_Player");
        player.magazine = magazine;
        player.bonusText = new List<Text>();
        player.pricesText = new List<Text>();
        for (int i = 0; i < 3; i++)
        {
            Transform item = Obj("Bonus_" + i, playerPage.transform).transform;
            player.bonusText.Add(Label("Text", item));
            player.pricesText.Add(Label("Price", item));
        }

        // One page per tower type, in the order of magazine.xml; the first upgrade starts unlocked.
        List<SubMagazineTowerController> towers = new List<SubMagazineTowerController>();
        foreach (int type in LevelScene.TowerTypes)
        {
            GameObject page = Page("Tower_" + type, pages, tabs, false);
            SubMagazineTowerController tower = page.AddComponent<SubMagazineTowerController>();
            tower.idMagazine = type;
            tower.magazine = magazine;
            tower.magazineName = header;
            tower.thisMagazineName = PageName(page, "tower_" + type);
            tower.pricesText = new List<Text>();
            tower.Lock = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                Transform item = Obj("Upgrade_" + i, page.transform).transform;
                tower.pricesText.Add(Label("Price", item));
                GameObject lockImage = Obj("Lock", item);
                lockImage.SetActive(i > 0);
                tower.Lock.Add(lockImage);
            }
            towers.Add(tower);
        }

        // The store: an item per product with its price; items 3 and 4 are bought once.
        GameObject donatePage = Page("Donate", pages, tabs, false);
        List<Text> prices = new List<Text>();
        for (int i = 0; i < Products.Length; i++)
        {
            GameObject item = Obj("Item_" + i, donatePage.transform);
            item.AddComponent<Image>();
            item.AddComponent<Button>();
            prices.Add(Label("Price", item.transform));
        }
        GameObject noAd = donatePage.transform.Find("Item_3").gameObject;
        GameObject unreal = donatePage.transform.Find("Item_4").gameObject;
        SubMagazineDonate donate = donatePage.AddComponent<SubMagazineDonate>();
        donate.magazineName = header;
        donate.myName = PageName(donatePage, "Magazine_Donate");
        donate.noAdButton = noAd;
        donate.unrealButton = unreal;

        Purchaser purchaser = root.AddComponent<Purchaser>();
        purchaser.magazineItems = new List<string>(Products);
        purchaser.itemDonateText = prices;
        purchaser.noAdButton = noAd;
        purchaser.unrealButton = unreal;

        GameObject loger = Obj("DonateLoger", root.transform);
        DonateLogerController logerController = loger.AddComponent<DonateLogerController>();
        logerController.noAdButton = noAd;
        logerController.unrealButton = unreal;
        loger.SetActive(false);

        SubMagazineXMLLoader loader = root.AddComponent<SubMagazineXMLLoader>();
        loader.maxIdBonus = 3;
        loader.subMagazineAbilityBonus = bonuses;
        loader.subMagazinePlayer = player;
        loader.subMagazinesTower = towers;

        Obj("Play", root.transform).AddComponent<Button>();
    }

    public static void BuildPreLoad()
    {
        FadeController fade = Obj("Fade", null).AddComponent<FadeController>();
        Text text = Label("Text", Obj("Canvas", null).transform);
        GameObject go = Obj("PreLoad", null);
        PreLoadSceneController preload = go.AddComponent<PreLoadSceneController>();
        preload.text = text;
        preload.fade = fade;
        go.AddComponent<choose_level_controller>();
    }

    // A page under "SubMagazines" with its tab under "Tabs" (lit while the page is open).
    static GameObject Page(string name, Transform pages, Transform tabs, bool open)
    {
        GameObject page = Obj(name, pages);
        GameObject tab = Obj(name, tabs);
        tab.AddComponent<Button>();
        MagazineChooseButtonController light = tab.AddComponent<MagazineChooseButtonController>();
        light.on = Obj("On", tab.transform);
        light.on.SetActive(open);
        page.SetActive(open);
        return page;
    }

    static Text PageName(GameObject page, string key)
    {
        Text name = Label("Name", page.transform);
        name.gameObject.AddComponent<Localization>().name = key;
        return name;
    }

    static Text Label(string name, Transform parent) { return Scenes.Label(name, parent); }

    static GameObject Obj(string name, Transform parent) { return Scenes.Obj(name, parent); }
}
