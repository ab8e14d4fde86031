/*
 * Drives the smithy features through GameRun: smelting, the three forges, strengthening, attribute
 * rerolls, gem sockets and composition, and souls. OpenTransform opens the bag, selects the
 * legendary sword and opens its TransformWindow from the detail view. Sword reads that sword's
 * server-side record back from the Role. Each test checks the labels shown against the Role's
 * gold, diamonds, melt points and item counts. Expected amounts are derived from a role that
 * starts with 100000 gold, 2000 diamonds and 3000 melt points.
 */
using System;
using System.Linq;
using GameServer;
using LanveTo;
using Xunit;

/// <summary>Jobs J22-J27: smelting, the forges, strengthening, rerolling attributes, gems, souls.</summary>
public class SmithyTests
{
    const string Smelt = GameRun.Windows + "SmeltWindow/";
    const string Transform = GameRun.Windows + "TransformWindow/";

    /// <summary>The bag's legendary sword in TransformWindow, from its detail.</summary>
    static GameRun OpenTransform(string account, Action<Role> prepare = null)
    {
        // prepare is passed to GameRun.Open so that it changes the Role before login; null leaves
        // the Role as it is.
        GameRun run = GameRun.Open(account, GameRun.Bar + "PackBtn", prepare);
        // The wait ensures the sword's icon is on screen before ClickShowing looks for it.
        run.WaitFor("Cover/IconBtn sprite=equip_21501");
        run.ClickShowing("IconBtn sprite=equip_21501");
        run.WaitFor(BagTests.Detail + "BottomFrame/TransformBtn");
        run.Click(BagTests.Detail + "BottomFrame/TransformBtn");
        run.WaitFor(Transform + "Contain1/NameBg/EquipName label=\"[ae4502]Legendary Sword\"");
        return run;
    }

    static INFO_EQUIP Sword(GameRun run)
    {
        // Single throws if the role has no sword with this id or more than one, which fails the
        // test.
        return run.Role.Equips.Single(e => e.itemId == 21501);
    }

    [Fact]
    public void J22_SmeltingTheAutoPickAManualPickAndAQualityGivesMeltPoints()
    {
        using (GameRun run = GameRun.Open("smelta", GameRun.Bar + "PackBtn"))
        {
            run.WaitFor(BagTests.BagNum + "\"21/30\"");
            run.Click(BagTests.Pack + "SmeltBtn");
            // The auto-pick fills six slots. Smelting them raises melt points from 3000 to 3180
            // and takes the bag from 21 to 15 pieces.
            run.WaitFor(Smelt + "Contain1/Bottom/NumLabel label=\"3000\"");
            Assert.True(run.Shows(Smelt + "Contain1/Center/IconBg6/Icon sprite=equip_22103"));
            run.Click(Smelt + "Contain1/SchmelzenBtn");
            run.WaitFor(Smelt + "Contain1/Bottom/NumLabel label=\"3180\"");
            Assert.True(run.Shows(BagTests.BagNum + "\"15/30\""));

            // The first auto-picked piece is put back and another one picked by hand.
            run.Click(Smelt + "Contain1/Center/IconBg1");
            run.Click(Smelt + "Contain1/Center/IconBg1");
            run.WaitFor(GameRun.Windows + "SmeltChsWindow/m_oNum label=\"5/6\"");
            run.WaitFor("ChooseToggle toggle=off");
            run.ClickShowing("ChooseToggle toggle=off");
            Assert.True(run.Shows(GameRun.Windows + "SmeltChsWindow/m_oNum label=\"6/6\""));
            run.Click(GameRun.Windows + "SmeltChsWindow/ConfirmBtn");
            run.Click(Smelt + "Contain1/SchmelzenBtn");
            // The second smelt of six pieces takes the bag from 15 to 9 pieces.
            run.WaitFor(BagTests.BagNum + "\"9/30\"");
            Assert.True(run.Shows(Smelt + "Contain1/Bottom/NumLabel label=\"" + run.Role.Melt + "\""));

            run.Click(Smelt + "Contain1/MoreSchBtn");
            run.WaitFor(GameRun.Windows + "SmeltItemsWindow/Sell5Btn");
            // Counts unworn pieces whose item id has 4 as its hundreds digit; for example 21401 /
            // 100 = 214 and 214 % 10 = 4.
            int purples = run.Role.Equips.Count(e => e.roleId == 0 && e.itemId / 100 % 10 == 4);
            int melt = run.Role.Melt;
            run.Click(GameRun.Windows + "SmeltItemsWindow/Sell4Btn");
            run.WaitFor(GameRun.Windows + "SmeltItemsWindow/Other/Frame4/Num4Label label=\"X0\"");
            Assert.Equal(2, purples);
            // 2 * 880 / 2 evaluates to 880 in integer arithmetic, so melting the two pieces is
            // expected to add 880 melt points.
            Assert.Equal(melt + 2 * 880 / 2, run.Role.Melt);
        }
    }

    [Fact]
    public void J23_TheNormalMysteryAndSoulForgesMakeForMeltPoints()
    {
        using (GameRun run = GameRun.Open("smeltb", GameRun.Bar + "PackBtn"))
        {
            run.Click(BagTests.Pack + "SmeltBtn");
            run.WaitFor(Smelt + "BgContain/BgKuang/Top/Tab2");
            run.Click(Smelt + "BgContain/BgKuang/Top/Tab2");
            run.WaitFor(Smelt + "Contain2/Equip/Top/NameBg/EquipName label=\"[13710f]Sturdy Sword\"");
            // The free refresh changes the offered piece; the make label afterwards still shows
            // 3000 melt points held against a cost of 350.
            Assert.True(run.Shows(Smelt + "Contain2/Bottom/FreeNum label=\"Free refreshes left: 3\""));
            run.Click(Smelt + "Contain2/Contain2RefreshBtn");
            run.WaitFor(Smelt + "Contain2/Equip/Top/NameBg/EquipName label=\"[334f87]Fine Shield\"");
            Assert.True(run.Shows(Smelt + "Contain2/Bottom/NumLabel label=\"[00dd1f]3000[ffffff]/350\""));
            run.Click(Smelt + "Contain2/Contain2MakeBtn");
            run.WaitFor(Smelt + "Contain2/Equip/Top/NameBg/EquipName label=\"[334f87]Fine Plate\"");
            // 3000 − 350 = 2650 melt points after the forge makes one piece.
            Assert.Equal(2650, run.Role.Melt);
            Assert.Equal(2, run.Role.Equips.Count(e => e.itemId == 21302));

            run.Click(Smelt + "BgContain/BgKuang/Top/Tab3");
            run.WaitFor("MakeEquipItem(Clone)#4/Equip/Top/Icon sprite=equip_21501");
            run.Click(Smelt + "Contain3/LeftBtn");
            run.Click(Smelt + "Contain3/Contain3MakeBtn");
            // The mystery forge cost 800, leaving 2650 − 800 = 1850, which is shown against the
            // next cost of 800.
            run.WaitFor(Smelt + "Contain3/Bottom/NumLabel label=\"[00dd1f]1850[ffffff]/800\"");
            Assert.Equal(1, run.Role.Equips.Count(e => e.itemId == 21304));

            run.Click(Smelt + "BgContain/BgKuang/Top/Tab4");
            // The soul forge counts its daily uses down from 5 to 4. It leaves 1850 − 300 = 1550
            // melt points, and the role then holds 65 souls.
            run.WaitFor(Smelt + "Contain4/Bottom/SurplusNum label=\"Forges left today: 5\"");
            run.Click(Smelt + "Contain4/Contain4MakeBtn");
            run.WaitFor(Smelt + "Contain4/Bottom/SurplusNum label=\"Forges left today: 4\"");
            Assert.Equal(65, run.Role.ItemCount(GameData.soulID));
            Assert.Equal(1550, run.Role.Melt);
        }
    }

    [Fact]
    public void J24_TheSmithyStrengthensAPieceForCrystalsAndGold()
    {
        // The sword is worn before the smithy opens, so strengthening also changes the wearer's
        // attributes and battle score.
        using (GameRun run = GameRun.Open("smithc", GameRun.Town + "Schmied", role => role.Wear(role.Equips.Single(e => e.itemId == 21501), role.Id)))
        {
            run.Click(GameRun.Windows + "CommonPopWindow/Type1/Type1Btn");
            run.WaitFor(GameRun.Windows + "TransfChsWindow/ScrollView/tab1Object/EquipChooseItem(Clone)/LeftBg/Icon sprite=equip_21501");
            run.Click(GameRun.Windows + "TransfChsWindow/ScrollView/tab1Object/EquipChooseItem(Clone)/GetBtn");
            // Gold shows 100000 held against a cost of 600, and item 10001 shows 60 held against
            // 4. After strengthening, 99400 gold and 56 of item 10001 remain.
            run.WaitFor(Transform + "BottomObj1/JinbiLabel label=\"[00dd1f]100000[ffffff]/600\"");
            Assert.True(run.Shows(Transform + "BottomObj1/JinhuaLabel label=\"[00dd1f]60[ffffff]/4\""));

            int score = run.Role.BattleScore();
            // The piece's own score goes from 1800 to 1942 after one strengthening level.
            Assert.True(run.Shows(Transform + "Contain1/GradeBg/Value label=\"1800\""));
            run.Click(Transform + "BottomObj1/StrenthBtn");
            run.WaitFor(Transform + "Contain1/NameBg/StrengthLv label=\"+1\"");
            // The piece's score applies the strengthening rate once.
            Assert.True(run.Shows(Transform + "Contain1/GradeBg/Value label=\"1942\""));
            // The label shows the gold left, 100000 − 600, against the next level's cost of 3394.
            Assert.True(run.Shows(Transform + "BottomObj1/JinbiLabel label=\"[00dd1f]99400[ffffff]/3394\""));
            // The worn sword's wearer gets its new attributes at once: their rises show as tips.
            run.WaitFor(GameRun.Tip + " label=\"[24d100]Max Attack +");
            Assert.True(run.Role.BattleScore() > score);
            // The logged tip must carry exactly the rise in the role's battle score.
            Assert.Contains("Tips: Battle Score  +" + (run.Role.BattleScore() - score), run.LogText());
            Assert.Equal(1, Sword(run).strenLv);
            Assert.Equal(56, run.Role.ItemCount(10001));
        }
    }

    [Fact]
    public void J24_StrengtheningWithoutEnoughGoldShowsTheBoxAndSendsNothing()
    {
        // With 100 gold against a cost of 600, strengthening must be refused on the client.
        using (GameRun run = OpenTransform("smithd", role => role.Gold = 100))
        {
            run.WaitFor(Transform + "BottomObj1/JinbiLabel label=\"[dd0000]100[ffffff]/600\"");

            run.Click(Transform + "BottomObj1/StrenthBtn");
            run.WaitFor(GameRun.Confirm);
            Assert.True(run.Shows("ConfirmBox(Clone)/Content label=\"You do not have enough gold.\""));
            run.Click(GameRun.Confirm);
            // The pause gives a reply time to arrive, so the asserts below would catch any
            // strengthening that was sent anyway.
            run.Send("wait 0.5");
            Assert.True(run.Shows(Transform + "Contain1/NameBg/StrengthLv label=\"+0\""));
            Assert.Equal(0, Sword(run).strenLv);
            Assert.Equal(60, run.Role.ItemCount(10001));
        }
    }

    [Fact]
    public void J25_RerolledAttributesAreSavedForDiamondsOrDroppedForGold()
    {
        using (GameRun run = OpenTransform("smithe"))
        {
            const string Pick = Transform + "BottomObj3/BottomObj3_1/";
            run.Click(Transform + "Tabs/Tab3");
            run.WaitFor(Pick + "AgiCheck toggle=off");
            run.Click(Pick + "AgiCheck");
            // The diamond reroll shows 2000 held against a cost of 20, which leaves 1980 diamonds
            // once it is confirmed.
            run.Click(Pick + "DiamondBtn");
            run.WaitFor(GameRun.Windows + "DeftNumsWindow/Type/GoldNumBg/GoldNum label=\"[00dd1f]2000[ffffff]/20\"");
            run.Click(GameRun.Windows + "DeftNumsWindow/Confirm");
            run.WaitFor(Transform + "BottomObj3/BottomObj3_2/SaveBtn");
            // Exactly one pending reroll is expected, and the test reads the new value of its
            // attribute with attrId 2.
            int rolled = run.Role.RerolledAttrs.Values.Single().Single(a => a.attrId == 2).attrVal;
            run.Click(Transform + "BottomObj3/BottomObj3_2/SaveBtn");
            run.WaitFor(Pick + "GoldBtn");
            // Saving writes the rolled value into the sword's attributes, so the label and the
            // record must both show it.
            Assert.True(run.Shows(Transform + "BottomObj3/Value2 label=\"+" + rolled + "\""));
            Assert.Equal(rolled, Sword(run).rdmAttrs.Single(a => a.attrId == 2).attrVal);
            Assert.Equal(1980, run.Role.Diamond);

            run.Click(Pick + "AgiCheck");
            // This reroll is paid in gold and then dropped with UnSave. Gold falls from 100000 to
            // 90000 while the saved value stays as it was.
            run.Click(Pick + "GoldBtn");
            run.WaitFor(GameRun.Windows + "DeftNumsWindow/Confirm");
            run.Click(GameRun.Windows + "DeftNumsWindow/Confirm");
            run.WaitFor(Transform + "BottomObj3/BottomObj3_2/UnSaveBtn");
            run.Click(Transform + "BottomObj3/BottomObj3_2/UnSaveBtn");
            run.WaitFor(Pick + "GoldBtn");
            Assert.Equal(rolled, Sword(run).rdmAttrs.Single(a => a.attrId == 2).attrVal);
            Assert.Equal(90000, run.Role.Gold);
        }
    }

    [Fact]
    public void J26_ASocketIsOpenedAndAGemInlaidAndRemoved()
    {
        using (GameRun run = OpenTransform("smithf"))
        {
            const string Gem1 = Transform + "BottomObj2/Gem1Bg";
            run.Click(Transform + "Tabs/Tab2");
            run.WaitFor(Gem1 + "/Sprite sprite=M_Lock2");
            run.Click(Gem1);
            // Opening the socket costs 10000 gold, taking gold from 100000 to 90000, and the lock
            // sprite turns into the add sprite.
            run.WaitFor(GameRun.Windows + "CommonPopWindow/Type2/Instruction label=\"Open this socket for 10000 gold?\"");
            run.Click(GameRun.Windows + "CommonPopWindow/Type2/Type2Confirm");
            run.WaitFor(Gem1 + "/Sprite sprite=T_add");
            Assert.Equal(90000, run.Role.Gold);

            run.Click(Gem1);
            run.WaitFor("GemItem(Clone)/m_oName label=\"Ruby Lv2\"");
            run.Click(GameRun.Windows + "ChooseGemsWindow/ScrollView/Grid/GemItem(Clone)/InlayBtn");
            run.WaitFor(Gem1 + "/Sprite sprite=item_10042");
            // The sword's gem array has one socket, which now holds 10042; the bag goes from 2 of
            // that gem to 1.
            Assert.Equal(new short[] { 10042 }, Sword(run).gem);
            Assert.Equal(1, run.Role.ItemCount(10042));

            // Clicking a filled socket removes the gem: the socket goes back to 0 and the gem
            // returns to the bag.
            run.Click(Gem1);
            run.WaitFor(Gem1 + "/Sprite sprite=T_add");
            Assert.Equal(new short[] { 0 }, Sword(run).gem);
            Assert.Equal(2, run.Role.ItemCount(10042));
        }
    }

    [Fact]
    public void J26_GemsAreComposedAndDecomposedFromTheBag()
    {
        using (GameRun run = GameRun.Open("smithg", GameRun.Bar + "PackBtn"))
        {
            run.WaitFor("IconBtn sprite=item_10041");
            run.ClickShowing("IconBtn sprite=item_10041");
            run.Click(BagTests.Goods + "Type2/Type2Upgrade");
            // Composing uses 3 of item 10041 (7 down to 4) for one 10041 → 10042 (2 up to 3) and
            // costs 500 gold.
            run.WaitFor(GameRun.Windows + "GemUpWindow/Center/GemNeed label=\"Needs Ruby Lv1 x3 (you have 7)\"");
            run.Click(GameRun.Windows + "GemUpWindow/UpBtn");
            run.WaitFor(GameRun.Windows + "GemUpWindow/Center/NameBg/Name label=\"Ruby Lv2\"");
            Assert.Equal(4, run.Role.ItemCount(10041));
            Assert.Equal(3, run.Role.ItemCount(10042));
            Assert.Equal(99500, run.Role.Gold);

            run.Click(GameRun.Windows + "GemUpWindow/CloseBtn");
            run.ClickShowing("IconBtn sprite=item_10042");
            run.Click(BagTests.Goods + "Type2/Type2Decompose");
            // Decomposing one 10042 (3 down to 2) gives two 10041 (4 up to 6).
            run.WaitFor(BagTests.Goods + "Center2/Instruction label=\"Decomposes into Ruby Lv1 x2\"");
            run.Click(BagTests.Goods + "Center2/Type5Confirm");
            run.WaitFor("Tips/msgLable label=\"[24d100]Ruby Lv1 +2[-]\"");
            Assert.Equal(2, run.Role.ItemCount(10042));
            Assert.Equal(6, run.Role.ItemCount(10041));
        }
    }

    [Fact]
    public void J27_SoulsAreActivatedUpgradedAdvancedAndReset()
    {
        using (GameRun run = GameRun.Open("smithh", GameRun.Bar + "EquipBtn", role =>
        {
            // Souls[1] is the soul shown as Soul2. Setting level 5 and needBreak lets the test
            // advance it right away.
            INFO_SOUL offHand = role.Souls[1];
            offHand.lv = offHand.reallyLv = 5;
            offHand.needBreak = 1;
        }))
        {
            const string Souls = GameRun.Windows + "SoulHorcruxWindow/";
            const string Soul = GameRun.Windows + "SoulActiveUpWindow/";
            run.Click(GameRun.Windows + "EquipWindow/SoulsBtn");
            run.WaitFor(Souls + "m_oSoulNum label=\"X60\"");

            run.Click(Souls + "Souls/Soul1");
            // Activation costs 10000 gold and gives one star; one upgrade then raises it to two
            // stars, which the soul list also shows.
            run.WaitFor(Soul + "m_OActive/m_OJinbiNum label=\"[00dd1f]100000[ffffff]/10000\"");
            run.Click(Soul + "m_OActive/ActiveSoulBtn");
            run.WaitFor(Soul + "m_OActiveSuccess/m_OActiveSuccess_starNum label=\"X1\"");
            run.Click(Soul + "m_OUpgrade/UpgradeSoulBtn");
            run.WaitFor(Soul + "m_OUpgrade/m_OStarNum_Upgrade label=\"X2\"");
            Assert.True(run.Shows(Souls + "Souls/Soul1/star/starNum label=\"x2\""));
            run.Click(Soul + "CloseBtn");

            run.Click(Souls + "Souls/Soul2");
            // Advancing uses one of the 5 held of item 10032, leaving 4, and sets isDoubleAttr to
            // 1.
            run.WaitFor(Soul + "m_OAdvance/m_OItemNum_Advance label=\"[00dd1f]5[ffffff]/1\"");
            run.Click(Soul + "m_OAdvance/AdvanceSoulBtn");
            run.WaitFor(Souls + "Souls/Soul2/icon sprite=soul_2_2");
            Assert.Equal(1, run.Role.Souls[1].isDoubleAttr);
            Assert.Equal(4, run.Role.ItemCount(10032));
            run.Click(Soul + "CloseBtn");

            run.Click(Souls + "ResetSoulBtn");
            run.WaitFor(GameRun.Windows + "SoulResetWindow/m_oLabel1 label=\"9(70%)\"");
            run.Click(GameRun.Windows + "SoulResetWindow/ConfirmBtn");
            run.WaitFor(Souls + "Souls/Soul2/lockBg");
            Assert.True(run.Shows(Souls + "Souls/Soul1/lockBg"));
            // After the reset, every soul is back at level 0 and both soul slots show as locked
            // again.
            Assert.All(run.Role.Souls, s => Assert.Equal(0, s.lv));
            Assert.Equal(58 + 6, run.Role.ItemCount(GameData.soulID));
        }
    }
}
