/*
 * End-to-end tests of the mercenary window: sending mercenaries to fight and to rest, raising a
 * star with enough, too few and exactly enough materials, reordering skills and the medal rush.
 * OpenMercWindow passes the account and an optional prepare action for the role to GameRun.Open,
 * opens the window from the bar and waits for the first mercenary row, so every test starts with
 * its list built. Each result is checked both on screen and on the server-side role.
 */
using System;
using System.Linq;
using GameServer;
using Xunit;

/// <summary>Job J28: mercenaries sent to fight and to rest, star-up, skill order, medal rush.</summary>
public class MercenaryTests
{
    const string Merc = GameRun.Windows + "MercWindow/";
    const string Item1 = Merc + "grid/ItemPrefab(Clone)/";
    const string Item2 = Merc + "grid/ItemPrefab(Clone)#2/";
    const string Detail = Merc + "MercAttDetail(Clone)/";
    const string Starup = Detail + "mercStarupPanel/";
    const string Equip = GameRun.Windows + "EquipWindow/";

    static GameRun OpenMercWindow(string account, Action<Role> prepare = null)
    {
        GameRun run = GameRun.Open(account, GameRun.Bar + "MercBtn", prepare);
        run.WaitFor(Item1 + "Name label=\"Garron\"");
        return run;
    }

    [Fact]
    public void J28_MercenaryIsSentToFightAndToRest()
    {
        using (GameRun run = OpenMercWindow("merca"))
        {
            Assert.True(run.Shows(Item1 + "SoltObj/State sprite=merc_resting"));
            Assert.True(run.Shows(Item2 + "Name label=\"Lyra\""));
            Assert.True(run.Shows(Item2 + "SoltObj/State sprite=merc_fighting"));
            Assert.True(run.Shows(Merc + "grid/ItemPrefab(Clone)#3/Name label=\"Elwin\""));

            // Only one mercenary fights at a time, so sending the first to fight sends the second
            // to rest. In the role's slot states 1 marks fighting and 2 resting, so the first
            // three become 1, 2, 2.
            run.Click(Item1 + "activeBtn");
            Assert.Contains("Mercenary state changed", run.Line(GameRun.Tip));
            run.WaitFor(Item1 + "SoltObj/State sprite=merc_fighting");
            Assert.True(run.Shows(Item2 + "SoltObj/State sprite=merc_resting"));
            Assert.Equal(new byte[] { 1, 2, 2 }, run.Role.MercSlotStates);

            // The equipment window's first mercenary is the one now fighting: it is sent to rest.
            run.Click(GameRun.Bar + "EquipBtn");
            run.Click(Equip + "TopWidget/MercenaryIcon1");
            // Cultivate2Btn sends it to rest; Cultivate1Btn then shows and every slot reads 2.
            run.Click(Equip + "MiddleWidget/MercenaryContainer/Cultivate2Btn");
            run.WaitFor(Equip + "MiddleWidget/MercenaryContainer/Cultivate1Btn");
            Assert.Equal(new byte[] { 2, 2, 2 }, run.Role.MercSlotStates);
        }
    }

    [Fact]
    public void J28_StarUpWithMaterialsThenSkillOrderAndMedalRush()
    {
        using (GameRun run = OpenMercWindow("mercb"))
        {
            Assert.True(run.Shows(Merc + "medalCount label=\"80\""));
            run.Click(Item1 + "MoreBtn");
            run.Click(Detail + "starUpBtn");
            // The material count shows 80 of the 50 needed, and the strength row lists the next
            // star's value, which after the star-up becomes the current one.
            Assert.True(run.Shows(Starup + "offset/materialList/prefab/CountLable label=\"[24d100]80[-]/50\""));
            Assert.True(run.Shows(Starup + "AttList/Str/Next/Value label=\"40x(1.5)\""));

            run.Click(Starup + "EnsureBtn");
            run.WaitFor(Starup + "AttList/Str/Per/Value label=\"40x(1.5)\"");
            // Spending 50 leaves 30 medals. The second star lights and the third does not, and the
            // second skill gets its index.
            Assert.True(run.Shows(Merc + "medalCount label=\"30\""));
            Assert.True(run.Shows(Detail + "Skills/Skill2/SkillIndex"));
            Assert.True(run.Shows(Detail + "stars/2 sprite=star"));
            Assert.False(run.Shows(Detail + "stars/3 sprite=star"));
            Mercenary garron = run.Role.Mercenaries[0];
            Assert.Equal(2, garron.Star);
            Assert.Equal(2, run.Role.ItemCount(10033));

            // The skill the second star unlocked is moved before the first.
            run.Click(Starup + "CloseBtn");
            run.Click(Detail + "SkillBtn");
            // Upgrading row #2 moves Taunt to the top, and the stored skill order becomes 42, 41.
            run.Click(Detail + "MercSkill(Clone)/grid/ItemPrefab(Clone)#2/SkillUpBtn");
            Assert.True(run.Shows(Detail + "MercSkill(Clone)/grid/ItemPrefab(Clone)/SkillName label=\"Taunt\""));
            run.Send("wait 0.5");
            Assert.Equal(new short[] { 42, 41 }, garron.SkillSeq);

            run.Click(Detail + "CloseBtn");
            // One rush earns 120 medals on top of the 30 left, giving 150, and uses one of three
            // rushes, leaving 2.
            run.Click(Merc + "RushBtn");
            Assert.True(run.Shows(Merc + "rushPanel/TimesLabel label=\"Rushes left: 3\""));
            Assert.True(run.Shows(Merc + "rushPanel/earningsLabel label=\"120\""));
            run.Click(Merc + "rushPanel/OkBtn");
            run.WaitFor(Merc + "medalCount label=\"150\"");
            Assert.Equal(2, run.Role.MedalRushTimes);
        }
    }

    [Fact]
    public void J28_StarUpWithoutTheMaterialsIsRefused()
    {
        // Taking 40 of item 10087 before login leaves 40 of the 50 needed. The count is drawn in
        // another colour tag, the star-up is refused with a tip, the star stays at 1 and item
        // 10033 stays at 6.
        using (GameRun run = OpenMercWindow("mercc", role => role.Take(10087, 40)))
        {
            run.Click(Item1 + "MoreBtn");
            run.Click(Detail + "starUpBtn");
            Assert.True(run.Shows(Starup + "offset/materialList/prefab/CountLable label=\"[ff0000]40[-]/50\""));

            run.Click(Starup + "EnsureBtn");
            Assert.True(run.Shows("Tips/msgLable label=\"[dd0000]Not enough materials to raise the stars[-]\""));
            run.Send("wait 0.5");
            Assert.Equal(1, run.Role.Mercenaries.First().Star);
            Assert.Equal(6, run.Role.ItemCount(10033));
        }
    }

    [Fact]
    public void J28_StarUpWithExactlyTheMaterialsIsAllowed()
    {
        // Taking 30 leaves exactly 50, which is enough: the star reaches 2 and item 10087 drops to
        // 0, so the whole 50 was spent.
        using (GameRun run = OpenMercWindow("mercd", role => role.Take(10087, 30)))
        {
            run.Click(Item1 + "MoreBtn");
            run.Click(Detail + "starUpBtn");
            Assert.True(run.Shows(Starup + "offset/materialList/prefab/CountLable label=\"[24d100]50[-]/50\""));

            run.Click(Starup + "EnsureBtn");
            run.WaitFor(Detail + "stars/2 sprite=star");
            Assert.Equal(2, run.Role.Mercenaries.First().Star);
            Assert.Equal(0, run.Role.ItemCount(10087));
        }
    }
}
