/*
 * Plays the bag and equipment screens through a logged-in client and checks both what is drawn and
 * the server's copy of the role. Each test opens its own account, then clicks controls by their UI
 * paths and waits for labels or sprites before asserting. Gold, diamonds, item counts and the worn
 * pieces are read back from the role so that each screen change is matched to a saved change. The
 * path constants are shared with the chat tests, which reuse the detail window and bag counter.
 */
using System.Linq;
using Xunit;

/// <summary>Jobs J18-J21: the bag, using consumables, wearing equipment, a piece's detail.</summary>
public class BagTests
{
    public const string Pack = GameRun.Windows + "PackWindow/";
    /// <summary>
    /// Ends in "label=" so a test appends the quoted used/capacity text it expects, such as
    /// "\"21/30\"".
    /// </summary>
    public const string BagNum = Pack + "EquipContain/EquipWidget/BagBg/Num label=";
    public const string Goods = GameRun.Windows + "GoodsDetailWindow/";
    const string Equip = GameRun.Windows + "EquipWindow/MiddleWidget/";
    const string Change = GameRun.Windows + "EquipChangeWindow/";
    /// <summary>
    /// Public because the chat tests open the same piece detail from a linked chat message.
    /// </summary>
    public const string Detail = GameRun.Windows + "EquipDetailWindow/BgFrame/";

    [Fact]
    public void J18_TheBagListsPiecesAndItemsSellsTheWhitesAndExpandsForDiamonds()
    {
        using (GameRun run = GameRun.Open("baga", GameRun.Bar + "PackBtn"))
        {
            // Waiting for the counter first means the bag has loaded before any icon is checked.
            run.WaitFor(BagNum + "\"21/30\"");
            Assert.True(run.Shows("Cover/IconBtn sprite=equip_21501"));
            Assert.True(run.Shows("Cover/IconBtn sprite=equip_21102"));
            Assert.True(run.Shows("Cover/IconBtn sprite=item_10002"));
            Assert.True(run.Shows("Cover/Num label=\"X60\""));

            run.Click(Pack + "SellBtn");
            // The sell window's first row shows eight pieces to sell; selling them takes the bag
            // from 21 to 13 used slots.
            run.WaitFor(GameRun.Windows + "SellItemsWindow/Other/Frame1/Num1Label label=\"X8\"");
            run.Click(GameRun.Windows + "SellItemsWindow/Sell1Btn");
            run.WaitFor(BagNum + "\"13/30\"");
            Assert.True(run.Shows(GameRun.Windows + "SellItemsWindow/Other/Frame1/Num1Label label=\"X0\""));
            // Eight pieces at 60 gold each on top of the starting 100000, which gives 100480.
            Assert.Equal(100000 + 8 * 60, run.Role.Gold);

            run.Click(GameRun.Windows + "SellItemsWindow/CloseBtn");
            run.Click(Pack + "AddBtn");
            run.Click(GameRun.Windows + "CommonPopWindow/Type3/Type3Confirm");
            // The expansion leaves the 13 used slots alone and raises the capacity from 30 to 40.
            run.WaitFor(BagNum + "\"13/40\"");
            Assert.Equal(1900, run.Role.Diamond);
        }
    }

    [Fact]
    public void J19_AGiftAUsableItemAndFragmentsAreUsedFromTheBag()
    {
        using (GameRun run = GameRun.Open("bagb", GameRun.Bar + "PackBtn"))
        {
            run.WaitFor("IconBtn sprite=item_10002");
            run.ClickShowing("IconBtn sprite=item_10002");
            // The detail's count label tracks each use, so waiting for "X1" after "X2" proves one
            // unit was spent.
            run.WaitFor(Goods + "Center1/IconBg/LabelBg/Num label=\"X2\"");
            run.Click(Goods + "Type4/Type4Use");
            run.WaitFor(Goods + "Center1/IconBg/LabelBg/Num label=\"X1\"");
            // Using one 10002 both pays gold and adds item 10004; the later fragment step counts
            // 10004 on from this 7.
            Assert.Equal(105000, run.Role.Gold);
            Assert.Equal(7, run.Role.ItemCount(10004));

            run.Click(Goods + "CloseBtn");
            run.ClickShowing("IconBtn sprite=item_10003");
            run.Click(Goods + "Type5/Type5Use");
            // One use of 10003 takes its count down to four and adds 1000 gold, from 105000 to
            // 106000.
            run.WaitFor(Goods + "Center1/IconBg/LabelBg/Num label=\"X4\"");
            Assert.Equal(106000, run.Role.Gold);

            run.Click(Goods + "CloseBtn");
            run.ClickShowing("IconBtn sprite=item_10006");
            run.Click(Goods + "Type3/Type3Hecheng");
            run.WaitFor(Goods + "Center1/IconBg/LabelBg/Num label=\"X2\"");
            // The fragment combine leaves two 10006 and adds exactly one 10004, from 7 to 8.
            Assert.Equal(8, run.Role.ItemCount(10004));
        }
    }

    [Fact]
    public void J20_TheHeroWearsChangesTakesOffAndWearsTheBest()
    {
        using (GameRun run = GameRun.Open("bagc", GameRun.Bar + "EquipBtn"))
        {
            const string Slots = Equip + "EquipIconContainer/";
            run.WaitFor(Slots + "Equip1/Icon sprite=equip_21101");
            run.Click(Slots + "Equip2");
            // Change-list row 0 is the piece that goes on; a later row also lists another
            // candidate for the same slot.
            run.WaitFor(Change + "ScrollView/Grid/item_0/LeftBg/Icon sprite=equip_21302");
            Assert.True(run.Shows(Change + "ScrollView/Grid/item_2/LeftBg/Icon sprite=equip_21102"));
            run.Click(Change + "ScrollView/Grid/item_0/GetBtn");
            run.WaitFor(Slots + "Equip2/Icon sprite=equip_21302");

            run.Click(Slots + "Equip3");
            run.WaitFor(Detail + "BottomFrame/ChangeBtn");
            run.Click(Detail + "BottomFrame/ChangeBtn");
            // Both waits are needed: the change window shows the piece now worn in slot 3 beside
            // the first candidate.
            run.WaitFor(Change + "Container2/ContainBg/Icon sprite=equip_21103");
            run.WaitFor(Change + "ScrollView/Grid/item_0/LeftBg/Icon sprite=equip_21403");
            run.Click(Change + "ScrollView/Grid/item_0/GetBtn");
            run.WaitFor(Slots + "Equip3/Icon sprite=equip_21403");

            run.Click(Slots + "Equip1");
            run.WaitFor(Detail + "BottomFrame/UnwieldBtn");
            run.Click(Detail + "BottomFrame/UnwieldBtn");
            // After the piece is taken off, slot 1 shows the new-piece sign in place of its icon.
            run.WaitFor(Slots + "Equip1/NewSign");
            Assert.False(run.Shows(Slots + "Equip1/Icon"));

            // The wear-best button fills every slot; slot 1 receives the legendary sword.
            run.Click(GameRun.Windows + "EquipWindow/WearBtn");
            run.WaitFor(Slots + "Equip1/Icon sprite=equip_21501");
            Assert.True(run.Shows(Slots + "Equip4/Icon sprite=equip_21204"));
            // Sorting by Part puts the worn ids in slot order: 21501 % 100 is 1, 21302 % 100 is 2,
            // up to 21107 % 100 is 7.
            Assert.Equal(new short[] { 21501, 21302, 21403, 21204, 21105, 21106, 21107 }, run.Role.Worn[run.Role.Id].Select(e => e.itemId).OrderBy(Part));

            // The hero's attack shown has the legendary sword's [190-285] in it.
            run.Click(GameRun.Windows + "EquipWindow/Attributes/MoreAttributeBtn");
            // Row #17's first value must equal the role's own minimum attack, and the next line
            // checks that this value is above the sword's 190.
            run.WaitFor(GameRun.Windows + "AttrDetailWindow/AttrList/gridObject/AttrDetailItem(Clone)#17/m_oValue1Label label=\"" + run.Role.Attribute(AttrEnum.ATTR_ATT_MIN) + "\"");
            Assert.True(run.Role.Attribute(AttrEnum.ATTR_ATT_MIN) > 190);
        }
    }

    /// <summary>
    /// Returns the last two digits of an item id, which the tests treat as the slot number when
    /// ordering worn pieces.
    /// </summary>
    static int Part(short itemId)
    {
        return itemId % 100;
    }

    [Fact]
    public void J20_AMercenaryWearsAPieceAndTakesItOff()
    {
        using (GameRun run = GameRun.Open("bagd", GameRun.Bar + "EquipBtn"))
        {
            const string Merc = Equip + "MercenaryContainer/";
            run.Click(GameRun.Windows + "EquipWindow/TopWidget/MercenaryIcon2");
            // The second mercenary starts with nothing in slot 1, so its slot shows the new-piece
            // sign.
            run.WaitFor(Merc + "MercEquip1/NewSign");
            run.Click(Merc + "MercEquip1");
            run.WaitFor(Change + "ScrollView/Grid/item_0/LeftBg/Icon sprite=equip_22201");
            run.Click(Change + "ScrollView/Grid/item_0/GetBtn");
            run.WaitFor(Merc + "MercEquip1/Icon sprite=equip_22201");
            // The worn pieces are looked up under key 2 here, and Single requires this one piece
            // to be the only one worn there.
            Assert.Equal(22201, run.Role.Worn[2].Single().itemId);

            run.Click(Merc + "MercEquip1");
            run.WaitFor(Detail + "BottomFrame/UnwieldBtn");
            run.Click(Detail + "BottomFrame/UnwieldBtn");
            // A fixed half-second wait, because there is no label to wait for once the icon is
            // gone.
            run.Send("wait 0.5");
            Assert.False(run.Shows(Merc + "MercEquip1/Icon"));
            // The key itself goes away once the mercenary wears nothing, not just its list of
            // pieces.
            Assert.False(run.Role.Worn.ContainsKey(2));
        }
    }

    [Fact]
    public void J21_TheDetailShowsAttributesLocksUnlocksAndSellsTheLegendaryPieceAfterAsking()
    {
        using (GameRun run = GameRun.Open("bage", GameRun.Bar + "PackBtn"))
        {
            run.WaitFor("Cover/IconBtn sprite=equip_21501");
            run.ClickShowing("IconBtn sprite=equip_21501");
            // The name carries its color tag, so the exact coloured text is matched.
            run.WaitFor(Detail + "TopFrame/NameBg/Name label=\"[ae4502]Legendary Sword\"");
            Assert.True(run.Shows(Detail + "TopFrame/Instruction label=\"Main Hand\""));
            Assert.True(run.Shows("m_oValue2Label label=\"[190-285]\""));
            Assert.True(run.Shows("m_oText2Label label=\"[ae4502]Stamina\""));

            run.Click(Detail + "BottomFrame/LockBtn");
            run.WaitFor(Detail + "TopFrame/Icon/Locked");
            // The lock button's sprite flips between the two sprite names used here, and each
            // click toggles it.
            Assert.True(run.Shows(Detail + "BottomFrame/LockBtn sprite=JieSuo"));
            run.Click(Detail + "BottomFrame/LockBtn");
            run.WaitFor(Detail + "BottomFrame/LockBtn sprite=SuoDing");
            Assert.False(run.Shows(Detail + "TopFrame/Icon/Locked"));

            run.Click(Detail + "BottomFrame/SellBtn");
            run.WaitFor(GameRun.Confirm);
            run.Click(GameRun.Confirm);
            // Selling this one piece takes the bag from 21 to 20 used slots and closes the detail
            // window.
            run.WaitFor(BagNum + "\"20/30\"");
            Assert.False(run.Shows("EquipDetailWindow"));
            // The sale pays 2100 on top of the starting 100000.
            Assert.Equal(102100, run.Role.Gold);
            Assert.DoesNotContain(run.Role.Equips, e => e.itemId == 21501);
        }
    }

    [Fact]
    public void J21_ALockedPieceIsNotSold()
    {
        using (GameRun run = GameRun.Open("bagf", GameRun.Bar + "PackBtn"))
        {
            run.WaitFor("Cover/IconBtn sprite=equip_21401");
            run.ClickShowing("IconBtn sprite=equip_21401");
            // Waiting for the unlocked sprite first makes the following click a lock and not an
            // unlock.
            run.WaitFor(Detail + "BottomFrame/LockBtn sprite=SuoDing");
            run.Click(Detail + "BottomFrame/LockBtn");
            run.WaitFor(Detail + "TopFrame/Icon/Locked");

            run.Click(Detail + "BottomFrame/SellBtn");
            // An empty label prefix just waits for any tip; its words are then read from the whole
            // screen.
            run.WaitFor("Tips/msgLable label=");
            Assert.Contains("This equipment is locked", run.Screen);
            Assert.True(run.Shows(Detail + "BottomFrame/SellBtn"));
            Assert.Equal(1, run.Role.Equips.Single(e => e.itemId == 21401).locked);
            // Nothing was sold: the piece stays locked, the sell button still shows, and gold
            // keeps its starting 100000.
            Assert.Equal(100000, run.Role.Gold);
        }
    }
}
