/*
 * A single run logs in, opens the skill window, fills the free PVE slot, replaces a skill in the
 * PVP attack grid and upgrades one skill. It checks the labels and the Role's SkillGrids,
 * SkillLevels and SkillExp. A second test checks that the picker stops at the grid's capacity of
 * 4. Matching the shown names with SkillGrids gives the ids 11, 12 and 13 for Cleave, Shield Bash
 * and War Cry.
 */
using Xunit;

/// <summary>Job J29: the skills in the slots of each grid type, put in, replaced and upgraded.</summary>
public class SkillTests
{
    const string Skill = GameRun.Windows + "SkillWindow/";
    const string Pve = Skill + "Grids/tab1Object/";
    const string PvpAtt = Skill + "Grids/tab2Object/";
    const string Picker = Skill + "chosePanel/";
    const string Upgrade = Skill + "upgradePanel/";

    [Fact]
    public void J29_SkillIsPutIntoASlotReplacedAndUpgraded()
    {
        using (GameRun run = new GameRun())
        {
            run.LoginAs("skilla", "Skilla");
            run.Click(GameRun.Bar + "SkillBtn");
            run.WaitFor(Pve + "Item_1/Normqal/SkillName label=\"Shield Bash\"");
            Assert.True(run.Shows(Pve + "Item_0/Normqal/SkillName label=\"Cleave\""));
            Assert.True(run.Shows(Pve + "Item_2/None"));
            Assert.True(run.Shows(PvpAtt + "Item_0/Normqal/SkillName label=\"Shield Bash\""));
            Assert.True(run.Shows(PvpAtt + "Item_1/Normqal/SkillName label=\"War Cry\""));

            // The free PVE slot gets War Cry.
            run.Click(Pve + "Item_2/None");
            run.Click(Picker + "mscroll/grid/Item_2/CheckBox");
            // The 3 is the two skills already in PVE slots plus the new tick, and 4 is what the
            // grid holds.
            Assert.True(run.Shows(Picker + "CountLable label=\"3/4\""));
            run.Click(Picker + "EnsureBtn");
            Assert.True(run.Shows(Pve + "Item_2/Normqal/SkillName label=\"War Cry\""));

            // In PVP attack, Shield Bash is replaced by Cleave.
            run.Click(Skill + "Tabs/PVPAtt");
            Assert.True(run.Shows(Skill + "TabDesLable label=\"Skills used when you attack in the arena.\""));
            run.Click(Skill + "ErsetzenBtn");
            // Unticks picker item 1 (Shield Bash) and ticks item 0 (Cleave).
            run.Click(Picker + "mscroll/grid/Item_1/CheckBox");
            run.Click(Picker + "mscroll/grid/Item_0/CheckBox");
            run.Click(Picker + "EnsureBtn");
            Assert.True(run.Shows(PvpAtt + "Item_0/Normqal/SkillName label=\"War Cry\""));
            Assert.True(run.Shows(PvpAtt + "Item_1/Normqal/SkillName label=\"Cleave\""));
            // The PVE grid keeps its order 11, 12, 13. In PVP attack, War Cry (13) moves to slot 0
            // and Cleave (11) is appended after it.
            Assert.Equal(new short[] { 11, 12, 13 }, run.Role.SkillGrids[0]);
            Assert.Equal(new short[] { 13, 11 }, run.Role.SkillGrids[1]);

            // Cleave goes to level 2 for 100 of the 1000 skill experience.
            run.Click(Skill + "UpgradeBtn");
            run.Click(Upgrade + "grid/prefab(Clone)/UpgradeBtn");
            // The label shows the 1000 experience the role has against the 100 the upgrade needs.
            // After the upgrade, 1000 − 100 = 900 remains.
            Assert.True(run.Shows(Upgrade + "upgradeDeatil/ExpLable label=\"Skill exp: [24d100]1000[-]/100\""));
            run.Click(Upgrade + "upgradeDeatil/UpgradeBtn");
            run.WaitFor(Upgrade + "upgradeDeatil/CurSkillLv label=\"LV.2\"");
            Assert.True(run.Shows(Upgrade + "grid/prefab(Clone)/Lv label=\"LV.2\""));
            // The level shows wherever Cleave sits, here in PVP attack slot 1.
            Assert.True(run.Shows(PvpAtt + "Item_1/Normqal/lvLable label=\"LV2\""));
            Assert.Equal(2, run.Role.SkillLevels[11]);
            Assert.Equal(900, run.Role.SkillExp);
        }
    }

    [Fact]
    public void J29_NoMoreSkillsThanTheGridHoldsCanBeTicked()
    {
        // The role is set to level 10 before login; the picker then has at least five entries to
        // tick.
        using (GameRun run = GameRun.Open("skillb", GameRun.Bar + "SkillBtn", role => role.Lv = 10))
        {
            run.WaitFor(Pve + "Item_2/None");
            run.Click(Pve + "Item_2/None");
            run.Click(Picker + "mscroll/grid/Item_2/CheckBox");
            run.Click(Picker + "mscroll/grid/Item_3/CheckBox");
            Assert.True(run.Shows(Picker + "CountLable label=\"4/4\""));
            // Ticking a fifth skill once 4/4 is reached changes nothing: the count stays at 4/4
            // and that box stays unticked.
            run.Click(Picker + "mscroll/grid/Item_4/CheckBox");
            Assert.True(run.Shows(Picker + "CountLable label=\"4/4\""));
            Assert.True(run.Shows(Picker + "mscroll/grid/Item_4/CheckBox toggle=off"));
        }
    }
}
