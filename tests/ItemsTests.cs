/*
 * Exercises the lobby's item screens. The Show helper builds an Item, adds it to UserItemData,
 * opens the item tab and clicks the item's cell so the info popup opens on it; the tests then
 * press enhance, identify, remove, key, storage and shop buttons and read costs, texts and saved
 * PlayerPrefEx values. Alert reads the newest alert from the end of the UI root's children. The
 * tutorial tests press the item tutorial's buttons in order with 1.8 s waits, and the purchase
 * tests choose a paid or unpaid Billing answer before buying.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemsTests
{
    internal static UIItemInfoPopup Show(int iNo, int rating, bool unknown, int upgrade = 0)
    {
        Item item = new Item();
        item._iNo = iNo;
        item._rating = rating;
        item._unknown = unknown;
        item._upgradeCnt = upgrade;
        UIItemInfoPopup p = GameSceneClass._gUIItemInfoPopup;
        // Only a known item gets SetOption; an unknown one stays without options until identified,
        // as the identify test checks.
        if (!unknown)
            p.SetOption(item);
        UserItemData._myItemList.Add(item);
        OpenItemTab();
        // Gems are listed on tab 1, everything else on tab 0, and only the active cell holding
        // this very Item is clicked.
        Toggle tab = GameSceneClass._gUIItemBoard._tab[item.GetEquipmentType() == eEquipment.Gem ? 1 : 0];
        GameHost.Tap(tab);
        foreach (UIItemRow row in GameSceneClass._gUIItemBoard._rows)
            foreach (UIItemCell cell in row._slotList)
                if (cell._item == item && cell.gameObject.activeInHierarchy)
                    GameHost.Click(cell._btnCell);
        // The popup is the shared GameSceneClass one, so repeated calls reuse and redraw the same
        // object.
        return p;
    }

    static void OpenItemTab()
    {
        // If the item toggle is not yet usable, tutorial step 1 is stored and the game reloaded
        // before the toggle is used; the toggle is tapped only when it is not already on.
        if (!GameSceneClass._gLobbyUiRoot.tglItem.interactable)
        {
            UserItemData._tutorialStep = 1;
            GameHost.Reload();
        }
        if (!GameSceneClass._gLobbyUiRoot.tglItem.isOn)
            GameHost.Tap(GameSceneClass._gLobbyUiRoot.tglItem);
    }

    static string Alert()
    {
        Transform t = GameSceneClass._gUiRoot.transform;
        // Takes the UI root's last child to be the newest alert, holding a UISimpleAlert.
        return t.GetChild(t.childCount - 1).GetComponent<UISimpleAlert>()._txtDesc.text;
    }

    static Button Btn(Component c, string name)
    {
        return c.transform.Find(name).GetComponent<Button>();
    }

    /// <summary>
    /// Rating 7 gives Unique and 3 gives Rating3. Item numbers map to types by table: 6 is Res,
    /// 10001 Weapon, 20020 Armory, 30025 Accessories and 50001 Gem, while 7 and 10024 have no type.
    /// CopyItem carries over the last number and rating set.
    /// </summary>
    [Fact]
    public void ItemRatingTypeAndCopy()
    {
        GameHost.Start();
        Item a = new Item();
        a._rating = 7;
        Assert.Equal(eRating.Unique, a.GetRating());
        a._rating = 3;
        Assert.Equal(eRating.Rating3, a.GetRating());
        int[] no = { 6, 7, 10001, 10024, 20020, 30025, 50001 };
        eEquipment[] type = { eEquipment.Res, eEquipment.None, eEquipment.Weapon, eEquipment.None, eEquipment.Armory, eEquipment.Accessories, eEquipment.Gem };
        for (int i = 0; i < no.Length; i++)
        {
            a._iNo = no[i];
            Assert.Equal(type[i], a.GetEquipmentType());
        }
        Item b = new Item();
        b.CopyItem(a);
        Assert.Equal(50001, b._iNo);
        Assert.Equal(3, b._rating);
    }

    /// <summary>
    /// Equipment 10002 at rating 2 and +2 uses layout 0: the name joins " +2 ", prefix, suffix and
    /// base name, coloured by Util.GetRatingTextColor, the chance reads 70%, and three of the four
    /// option lines are filled.
    /// </summary>
    [Fact]
    public void InfoPopupShowsEquipmentGemAndUnknown()
    {
        GameHost.Start();
        UIItemInfoPopup p = Show(10002, 2, false, 2);
        Item it = p._item;
        Assert.True(p._layout[0].activeSelf);
        string prefix = DBLoader.GetPrefixData(it._optionList[1]._etcIdx).PrefixEng;
        string suffix = DBLoader.GetSuffixData(it._optionList[1]._suffixIdx).SuffixEng;
        Assert.Equal(" +2 " + prefix + " " + suffix + " Weapon 2", p._txtName[0].text);
        Assert.Equal(Util.GetRatingTextColor(eRating.Rating2, true, 1), p._txtName[0].color);
        Assert.Equal("Success 70%", p._txtPercent.text);
        // The first option shows its range [6 ~ 8] together with the +2 upgrade.
        Assert.Contains("[6 ~ 8]", p._txtOptionList[0].text);
        Assert.Contains("+2", p._txtOptionList[0].text);
        Assert.NotEqual(string.Empty, p._txtOptionList[1].text);
        Assert.NotEqual(string.Empty, p._txtOptionList[2].text);
        Assert.Equal(string.Empty, p._txtOptionList[3].text);
        Assert.True(p._ratingStarList[1].gameObject.activeSelf);
        Assert.False(p._ratingStarList[2].gameObject.activeSelf);

        // The same popup p switches to layout 1 for gem 50001, with its gem option and the tower
        // hint.
        Show(50001, 0, false);
        Assert.True(p._layout[1].activeSelf);
        Assert.Equal("+Hero Attack 1.5", p._txtGemOptionList[0].text);
        Assert.Equal("Equip on a tower", p._needTowerGem.text);

        // One gold short of the 500 identify cost of 30025 turns that cost red.
        UserData._myRealGold = 499;
        Show(30025, 0, true);
        Assert.True(p._layout[2].activeSelf);
        Assert.Equal("500", p._txtIdentifyGold.text);
        Assert.Equal(Color.red, p._txtIdentifyGold.color);
        Assert.StartsWith("Unidentified ", p._txtName[2].text);
    }

    /// <summary>
    /// Each click costs 10 stones whether it succeeds or fails; success is random, so the loop
    /// checks the success (index 1) or failure (index 0) particle after each click and waits 1.1 s
    /// before trying again.
    /// </summary>
    [Fact]
    public void EnhancePaysStonesAndRaisesTheItemOnSuccess()
    {
        GameHost.Start();
        UserData._myRealEnhanceStone = 1000;
        UIItemInfoPopup p = Show(10001, 0, false);
        UIItemCell cell = p._cell;
        Button b = p._enhanceBtn.GetComponent<Button>();
        int clicks = 0;
        while (true)
        {
            GameHost.Click(b);
            clicks++;
            Assert.Equal(1000 - 10 * clicks, UserData._myRealEnhanceStone);
            bool ok = p._item._upgradeCnt == 1;
            Assert.True(p._particle[ok ? 1 : 0]._particle.isPlaying);
            // Stops on the first success; twenty clicks at 10 stones each spend at most 200 of the
            // 1000.
            if (ok || clicks == 20)
                break;
            GameHost.RunSeconds(1.1f);
        }
        Assert.Equal(1, p._item._upgradeCnt);
        // After success the cell shows +1, the UI_Item_21 alert appears, the name starts with " +1
        // " and the next chance reads 80%.
        Assert.Equal("+1", cell._txtUpgrade.text);
        Assert.Equal(Global.getText("UI_Item_21"), Alert());
        Assert.StartsWith(" +1 ", p._txtName[0].text);
        Assert.Equal("Success 80%", p._txtPercent.text);
    }

    /// <summary>
    /// At +9 item 30025 needs 500 stones, red with only 10, at a 5% chance; the click is refused
    /// with the UI_Item_35 alert and no stones spent.
    /// </summary>
    [Fact]
    public void EnhanceRefusedWhenShortOfStonesOrAtTheMaximum()
    {
        GameHost.Start();
        UserData._myRealEnhanceStone = 10;
        UIItemInfoPopup p = Show(30025, 0, false, 9);
        Assert.Equal("Success 5%", p._txtPercent.text);
        Assert.Equal("500", p._txtNeedStone.text);
        Assert.Equal(Color.red, p._txtNeedStone.color);
        GameHost.Click(p._enhanceBtn.GetComponent<Button>());
        Assert.Equal(10, UserData._myRealEnhanceStone);
        Assert.Equal(Global.getText("UI_Item_35"), Alert());

        UserData._myRealEnhanceStone = 100000;
        // At +10 the button is disabled and the cost reads 0; calling OnClickEnhance directly
        // still changes nothing, so the method refuses as well as the button.
        Show(30025, 0, false, 10);
        Assert.False(p._enhanceBtn.GetComponent<Button>().interactable);
        Assert.Equal("0", p._txtNeedStone.text);
        p.OnClickEnhance();
        Assert.Equal(100000, UserData._myRealEnhanceStone);
        Assert.Equal(10, p._item._upgradeCnt);
    }

    /// <summary>
    /// Identifying rating-3 item 10001 finishes between 1 s and 2 s after the click and leaves 900
    /// gold. It rolls four options: ability 1 at 4 to 5, option 1 an index from 101 to 135 and
    /// option 3 one from 301 to 336.
    /// </summary>
    [Fact]
    public void IdentifyPaysGoldAndRollsOptionsByRank()
    {
        GameHost.Start();
        UIItemInfoPopup p = Show(10001, 3, true);
        Item it = p._item;
        GameHost.Click(Btn(p, "IdentifyButton"));
        GameHost.RunSeconds(1f);
        Assert.True(it._unknown);
        GameHost.RunSeconds(1f);
        Assert.False(it._unknown);
        Assert.Equal(900, UserData._myRealGold);
        Assert.Equal(4, it._optionList.Count);
        Assert.Equal(1, it._optionList[0]._abilIdx);
        float v = it._optionList[0]._value;
        Assert.True(v >= 4 && v <= 5);
        Assert.True(it._optionList[1]._etcIdx >= 101 && it._optionList[1]._etcIdx <= 135);
        Assert.True(it._optionList[3]._etcIdx >= 301 && it._optionList[3]._etcIdx <= 336);
        // The popup then shows the equipment layout and the cell icon turns white.
        Assert.True(p._layout[0].activeSelf);
        Assert.Equal(Color.white, p._cell._imgIcon.color);
    }

    /// <summary>
    /// With 99 gold the click is refused with the UI_Item_35 alert; two seconds later the item is
    /// still unknown and no gold is taken.
    /// </summary>
    [Fact]
    public void IdentifyRefusedWhenShortOfGold()
    {
        GameHost.Start();
        UserData._myRealGold = 99;
        UIItemInfoPopup p = Show(10001, 0, true);
        GameHost.Click(Btn(p, "IdentifyButton"));
        Assert.Equal(Global.getText("UI_Item_35"), Alert());
        GameHost.RunSeconds(2f);
        Assert.True(p._item._unknown);
        Assert.Equal(99, UserData._myRealGold);
    }

    /// <summary>
    /// A rating-0 item is removed at once, from memory and from the saved list; a rating-2 item
    /// first opens the remove popup, which hides the info popup, and only the popup's own
    /// RemoveButton removes it.
    /// </summary>
    [Fact]
    public void RemoveAtOnceOrThroughTheRemovePopup()
    {
        GameHost.Start();
        UIItemInfoPopup p = Show(10001, 0, false);
        GameHost.Click(Btn(p, "RemoveButton"));
        Assert.Empty(UserItemData._myItemList);
        Assert.Empty(PlayerPrefEx.getList<Item>("_myItemList"));

        Show(10001, 2, false);
        GameHost.Click(Btn(p, "RemoveButton"));
        UIItemRemovePopup rp = GameSceneClass._gUIItemRemovePopup;
        Assert.True(rp.gameObject.activeSelf);
        Assert.False(p.gameObject.activeSelf);
        Assert.Equal("Weapon 1", rp._itemName.text);
        // Closing plays fx_click_02, checked as the last entry of MasterAudio.played, and keeps
        // the item.
        GameHost.Click(Btn(rp, "CloseButton"));
        Assert.False(rp.gameObject.activeSelf);
        Assert.Equal("fx_click_02", MasterAudio.played[MasterAudio.played.Count - 1]);
        Assert.Single(UserItemData._myItemList);

        // ShowItemPopup reopens the info popup on the kept item without going through the board.
        p.ShowItemPopup(UserItemData._myItemList[0]);
        GameHost.Click(Btn(p, "RemoveButton"));
        GameHost.Click(Btn(rp, "RemoveButton"));
        Assert.Empty(UserItemData._myItemList);
        Assert.False(rp.gameObject.activeSelf);
    }

    /// <summary>
    /// The first key-maximum upgrade costs 50 stones and is refused with no stones set; with 1000
    /// it takes 50, raises GetKeyMaxCnt to 20, saves a count of 1 and asks 100 next. At count 5 the
    /// cost reads MAX and a click changes neither the count nor the stones.
    /// </summary>
    [Fact]
    public void KeyMaximumUpgradeForStonesRefusedWhenShortOrAtTheCap()
    {
        GameHost.Start();
        OpenItemTab();
        Button open = Btn(GameSceneClass._gUIItemBoxBoard, "KeyButton");
        UIKeyPopup kp = GameSceneClass._gUIKeyPopup;
        GameHost.Click(open);
        Assert.Equal("50", kp._txtNeedStone.text);
        Assert.Equal("X10", kp._txtDescList[1].text);
        Assert.Equal("$ 2.99", kp._txtPriceList[2].text);
        GameHost.Click(kp._btnEnhance);
        Assert.Equal(0, UserItemData._keyMaxUpgradeCnt);

        UserData._myRealEnhanceStone = 1000;
        GameHost.Click(open);
        GameHost.Click(kp._btnEnhance);
        Assert.Equal(950, UserData._myRealEnhanceStone);
        Assert.Equal(20, UserItemData.GetKeyMaxCnt());
        Assert.Equal(1, PlayerPrefEx.getInt("_keyMaxUpgradeCnt"));
        Assert.Equal("100", kp._txtNeedStone.text);

        UserItemData._keyMaxUpgradeCnt = 5;
        GameHost.Click(open);
        Assert.Equal("MAX", kp._txtNeedStone.text);
        GameHost.Click(kp._btnEnhance);
        Assert.Equal(5, UserItemData._keyMaxUpgradeCnt);
        Assert.Equal(950, UserData._myRealEnhanceStone);
    }

    /// <summary>
    /// A watched ad adds one key and shows (1/5); with the daily ad count set to 5 another press
    /// gives no key, and only one ad is shown in all.
    /// </summary>
    [Fact]
    public void KeyAdsUpToTheDailyMaximumPacksAndTimeText()
    {
        GameHost.Start();
        OpenItemTab();
        UserItemData._keyCnt = 3;
        GameHost.Click(Btn(GameSceneClass._gUIItemBoxBoard, "KeyButton"));
        UIKeyPopup kp = GameSceneClass._gUIKeyPopup;
        GameHost.Click(kp._btnAds);
        Assert.Equal(4, UserItemData._keyCnt);
        Assert.Equal("(1/5)", kp._txtAdsBtn.text);
        UserData._keyAdsCnt = 5;
        GameHost.Click(kp._btnAds);
        Assert.Equal(4, UserItemData._keyCnt);
        Assert.Equal(1, AdNetworkManager.instance.shownCount);
        // After two frames the popup reads 4 keys of a cap of 10 and the KeyCoolTime of the first
        // itemEtc row, formatted by Util.GetReplaceTime.
        GameHost.RunFrames(2);
        Assert.Equal("(4/10)", kp._txtMyKey.text);
        Assert.Equal(Util.GetReplaceTime(DBLoader.itemEtcDts[0].KeyCoolTime), kp._txtTime.text);

        // Pack1 closes the key popup and opens the shop popup on shop row 23; the shop button
        // instead closes it and turns on top bar shop tab 2.
        GameHost.Click(Btn(kp, "Pack1"));
        Assert.False(kp.gameObject.activeSelf);
        UIPopupShop shop = GameSceneClass._gLobbyUiRoot._shopPopupObj;
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal(23, shop._shopData.Index);
        GameHost.Click(Btn(GameSceneClass._gUIItemBoxBoard, "KeyButton"));
        GameHost.Click(kp._btnShop);
        Assert.False(kp.gameObject.activeSelf);
        Assert.True(GameSceneClass._gTopBarUiRoot._shopTabs[2].isOn);
    }

    /// <summary>
    /// Thirteen items: gem 50001 and gear 10001 to 10012. Before extending, tapping storage tab 1
    /// opens the extension popup at 1,000 gold; paying leaves gold and jewels at 0, saves
    /// _itemStorageCnt 2 and unlocks tab 2, and tab 1 then shows the second page.
    /// </summary>
    [Fact]
    public void StorageExtensionPaysOrShowsRedPricesAndAnAlertAndItsPageShowsTheItemsPastTheFirst()
    {
        GameHost.Start();
        for (int i = 0; i < 13; i++)
            UserItemData._myItemList.Add(new Item { _iNo = i == 0 ? 50001 : 10000 + i });
        OpenItemTab();
        UIItemBoard b = GameSceneClass._gUIItemBoard;
        Assert.False(b._storageTab[2].interactable);
        GameHost.Tap(b._storageTab[1]);
        UIStorageSlotAdd s = b._goStoragePopup.GetComponent<UIStorageSlotAdd>();
        Assert.True(s.gameObject.activeSelf);
        Assert.Equal("1,000", s._txtGold.text);
        Assert.Equal(Color.white, s._txtWood.color);
        GameHost.Click(Btn(s, "ExtensionButton"));
        Assert.False(s.gameObject.activeSelf);
        Assert.Equal(0, UserData._myRealGold);
        Assert.Equal(0, UserData._myJewel);
        Assert.Equal(2, PlayerPrefEx.getInt("_itemStorageCnt"));
        Assert.True(b._storageTab[2].interactable);
        GameHost.Tap(b._storageTab[1]);
        // Gear pages hold ten items, five to a row: page 2 holds 10011 and 10012, and page 1 ends
        // with 10010 at row 1, slot 4.
        Assert.Equal(10011, b._rows[0]._slotList[0]._item._iNo);
        Assert.Equal(10012, b._rows[0]._slotList[1]._item._iNo);
        Assert.False(b._rows[0]._slotList[2].gameObject.activeSelf);
        GameHost.Tap(b._storageTab[0]);
        Assert.Equal(10001, b._rows[0]._slotList[0]._item._iNo);
        Assert.Equal(10010, b._rows[1]._slotList[4]._item._iNo);

        // On the gem tab both prices are red with 0 gold and 0 jewels left, and the click is
        // refused with UI_Item_35; the gem storage count stays 1.
        GameHost.Tap(b._tab[1]);
        GameHost.Tap(b._storageTab[1]);
        Assert.Equal(Color.red, s._txtGold.color);
        Assert.Equal(Color.red, s._txtJewel.color);
        GameHost.Click(Btn(s, "ExtensionButton"));
        Assert.Equal(Global.getText("UI_Item_35"), Alert());
        Assert.Equal(1, UserItemData._gemStorageCnt);
        Assert.Equal(0, UserData._myWood);
    }

    /// <summary>
    /// Clearing stage 7 (index 6) lets checkTutorial(-1) start the item tutorial. Each of four
    /// steps appears after 1.8 s and is pressed through _btnList 0, 2, 3 and 4; only step 2 shows
    /// the gem drag panel, and the item tab is on with gear tab 0 after steps 0 and 3.
    /// </summary>
    [Fact]
    public void ItemTutorialGivesTheBoxOnceWalksItsStepsAndEnds()
    {
        GameHost.Start();
        UIRootLobby lobby = GameSceneClass._gLobbyUiRoot;
        UserStageData._stageDataList[6]._clear = true;
        lobby.checkTutorial(-1);
        UIItemTutorial t = GameSceneClass._gUIItemTutorial;
        for (int i = 0; i < 4; i++)
        {
            GameHost.RunSeconds(1.8f);
            Assert.Equal(i == 2, t._pnGemDrag.activeSelf);
            Assert.True(t._btnList[i == 0 ? 0 : i + 1].activeSelf);
            GameHost.Click(t._btnList[i == 0 ? 0 : i + 1].GetComponent<Button>());
            Assert.Equal(i == 0 || i == 3, lobby.tglItem.isOn && GameSceneClass._gUIItemBoard._tabIdx == 0);
        }
        // The tutorial's box is used up and step 1 stored; after its closing panel is pressed the
        // tutorial object is gone within 1 s, and a second checkTutorial gives no new box.
        Assert.Empty(UserItemData._myItemBoxList);
        Assert.Equal(1, UserItemData._tutorialStep);
        GameHost.RunSeconds(1.8f);
        Assert.True(t._panel.activeSelf);
        GameHost.Click(t._panel.GetComponent<Button>());
        GameHost.RunSeconds(1f);
        // == rather than Assert.Null, because a destroyed object compares equal to null.
        Assert.True(t == null);
        lobby.checkTutorial(-1);
        GameHost.RunFrames(2);
        Assert.Empty(UserItemData._myItemBoxList);
    }

    // the tutorial's hand presses the open button of its box 11
    static void TutorialOpensItsBox(int keys)
    {
        // Sets the key count first, then makes the tutorial's first two presses, 1.8 s apart.
        UserItemData._keyCnt = keys;
        UserStageData._stageDataList[6]._clear = true;
        GameSceneClass._gLobbyUiRoot.checkTutorial(-1);
        UIItemTutorial t = GameSceneClass._gUIItemTutorial;
        GameHost.RunSeconds(1.8f);
        GameHost.Click(t._btnList[0].GetComponent<Button>());
        GameHost.RunSeconds(1.8f);
        GameHost.Click(t._btnList[2].GetComponent<Button>());
    }

    /// <summary>
    /// With 10 keys the box opens: one key is used (9/10), and the items are an unknown tier-1
    /// equipment and a tier-1 gem, both saved, with the saved box list empty.
    /// </summary>
    [Fact]
    public void TutorialBoxOpensWithAKeyIntoUnknownEquipmentAndAGem()
    {
        GameHost.Start();
        TutorialOpensItsBox(10);
        Assert.Empty(UserItemData._myItemBoxList);
        Assert.Equal("9/10", GameSceneClass._gUIItemBoxBoard._txtKeyCnt.text);
        Item equip = UserItemData._myItemList[0];
        Item gem = UserItemData._myItemList[1];
        Assert.Equal(1, DBLoader.GetEquipmentData(equip._iNo).Tier);
        Assert.True(equip._unknown);
        Assert.Equal(1, DBLoader.GetGemData(gem._iNo).Tier);
        // Only the gem appears on the board's first row, in slot 0, with slot 1 hidden.
        UIItemBoard b = GameSceneClass._gUIItemBoard;
        Assert.Same(gem, b._rows[0]._slotList[0]._item);
        Assert.False(b._rows[0]._slotList[1].gameObject.activeSelf);
        Assert.Equal(2, PlayerPrefEx.getList<Item>("_myItemList").Count);
        Assert.Empty(PlayerPrefEx.getList<Item>("_myItemBoxList"));
        Assert.Equal(9, PlayerPrefEx.getInt("_keyCnt"));
    }

    /// <summary>
    /// Without keys the box stays in the list, no items appear, and the box's open button is
    /// disabled.
    /// </summary>
    [Fact]
    public void BoxStaysShutWithoutAKey()
    {
        GameHost.Start();
        TutorialOpensItsBox(0);
        Assert.Single(UserItemData._myItemBoxList);
        Assert.Empty(UserItemData._myItemList);
        Assert.Equal(0, UserItemData._keyCnt);
        Assert.False(GameSceneClass._gUIItemBoxBoard._boxList[0]._btnOpen.interactable);
    }

    /// <summary>
    /// The purchase popup is drawn from the shop popup's current row: shop 1 shows the box image
    /// and Chest 1, shop 2 the set icon and no text, and shop 22 a currency icon with the shop's
    /// own description.
    /// </summary>
    [Fact]
    public void PurchaseResultShowsBoxSetOrCurrencyAndOkCloses()
    {
        GameHost.Start();
        UIPopupShop shop = GameSceneClass._gLobbyUiRoot._shopPopupObj;
        UIPopupPurchased pp = GameSceneClass._gLobbyUiRoot._purchasedPopupObj;
        shop.DrawUI(DBLoader.GetShopData(1));
        pp.DrawUI(shop);
        Assert.True(pp._imgBox.gameObject.activeSelf);
        Assert.Equal("Chest 1", pp._txtDesc.text);
        shop.DrawUI(DBLoader.GetShopData(2));
        pp.DrawUI(shop);
        Assert.False(pp._imgBox.gameObject.activeSelf);
        Assert.True(pp._setIcon[0].activeSelf);
        Assert.Equal(string.Empty, pp._txtDesc.text);
        shop.DrawUI(DBLoader.GetShopData(22));
        pp.DrawUI(shop);
        Assert.True(pp._iconObjs[0].activeSelf);
        Assert.False(pp._setIcon[0].activeSelf);
        Assert.Equal(shop._txtDesc.text, pp._txtDesc.text);
        GameHost.Click(Btn(pp, "OkButton"));
        Assert.False(pp.gameObject.activeSelf);
    }

    // the keys popup's Pack 3 opens the shop popup, and its buy asks the billing stand-in
    static UIPopupShop BuyKeyPack3(bool paid)
    {
        OpenItemTab();
        GameHost.Click(Btn(GameSceneClass._gUIItemBoxBoard, "KeyButton"));
        GameHost.Click(Btn(GameSceneClass._gUIKeyPopup, "Pack2"));
        // The billing answer is set before the buy, and the product asked for is expected to be
        // key_3.
        Billing.SetPaid(paid);
        UIPopupShop shop = GameSceneClass._gLobbyUiRoot._shopPopupObj;
        GameHost.Click(Btn(shop, "BuyButton"));
        Assert.Equal("key_3", Billing.asked);
        return shop;
    }

    /// <summary>
    /// A refused payment leaves 10 keys in memory and in PlayerPrefEx, keeps the shop open and
    /// shows no purchase popup.
    /// </summary>
    [Fact]
    public void UnpaidKeyPackGrantsNothing()
    {
        GameHost.Start();
        UIPopupShop shop = BuyKeyPack3(false);
        Assert.Equal(10, UserItemData._keyCnt);
        Assert.Equal(10, PlayerPrefEx.getInt("_keyCnt"));
        Assert.True(shop.gameObject.activeSelf);
        Assert.False(GameSceneClass._gLobbyUiRoot._purchasedPopupObj.gameObject.activeSelf);
    }

    /// <summary>
    /// A paid pack adds 20 keys: 10 + 20 = 30, saved, and shown as 30/10, above the cap of 10; the
    /// shop closes and the purchase popup reads 20 keys.
    /// </summary>
    [Fact]
    public void PaidKeyPackGrantsItsKeysAndShowsThePurchase()
    {
        GameHost.Start();
        UIPopupShop shop = BuyKeyPack3(true);
        Assert.Equal(30, UserItemData._keyCnt);
        Assert.Equal(30, PlayerPrefEx.getInt("_keyCnt"));
        Assert.Equal("30/10", GameSceneClass._gUIItemBoxBoard._txtKeyCnt.text);
        Assert.False(shop.gameObject.activeSelf);
        UIPopupPurchased pp = GameSceneClass._gLobbyUiRoot._purchasedPopupObj;
        Assert.Equal("20 keys", pp._txtDesc.text);
        Assert.True(pp._iconObjs[0].activeSelf);
        GameHost.Click(Btn(pp, "OkButton"));
        Assert.False(pp.gameObject.activeSelf);
    }
}
