/*
 * Checks how config tables are loaded into their static keyed maps: a shipped item row read by its
 * id, and an empty map when the table file is absent. The second test swaps the resources path to
 * an empty folder and puts it back afterwards, so it relies on that table's map not being loaded
 * yet.
 */
using System.IO;
using OBRANOR.Config;
using UnityEngine;
using Xunit;

public class ConfigTests : SceneTest
{
    [Fact]
    public void ShippedTableIsReadIntoDataMapByKey()
    {
        R2CfgItem row = R2ConfigBase<int, R2CfgItem>.dataMap[21101];

        Assert.Equal(21101, row.itemID);
        Assert.Equal("Worn Sword", row.name);
        Assert.Equal(15, row.mainAttrVal2);
        Assert.Equal(new[] { 1, 3 }, row.rdmAttr);
    }

    [Fact]
    public void MissingTableGivesAnEmptyMap()
    {
        // R2CfgBoss is read by nothing else in the test process, so its map is not cached yet.
        string shipped = Player.ResourcesPath;
        string empty = Path.Combine(Path.GetTempPath(), "game-tests-empty-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(empty);
        try
        {
            Player.ResourcesPath = empty;

            Assert.Empty(R2ConfigBase<int, R2CfgBoss>.dataMap);
        }
        finally
        {
            // Restored in finally so later tests load from the shipped tables again.
            Player.ResourcesPath = shipped;
            Directory.Delete(empty);
        }
    }
}
