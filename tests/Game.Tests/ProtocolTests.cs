using LanveTo;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void ArenaInfoWithEnemyListReadsBackWhatItsWriteLaidOut()
    {
        INFO_ARENA sent = new INFO_ARENA { rank = 12, times = 3, buyTimes = 1, cd = 90 };
        // 5000000000 is larger than int.MaxValue (2147483647), so the assert on it only holds if
        // btScore is written and read as 64 bits.
        sent.enemys.Add(new INFO_ENEMY { accId = 7, roleName = "Ärger", rank = 11, lv = 20, btScore = 5000000000L, guildName = "", career = 2, sex = 1, isRobot = 1, sign = "hi", hero = 3 });
        // sign is null here, and the read-back value at the end is expected to be the empty
        // string.
        sent.enemys.Add(new INFO_ENEMY { accId = 8, roleName = "Bo", rank = 13, lv = 21, btScore = 9, guildName = "G", career = 1, sex = 0, isRobot = 0, sign = null, hero = 1 });
        ByteArray bytes = new ByteArray();
        sent.Write(bytes);

        INFO_ARENA read = new INFO_ARENA();
        read.Read(new ByteArray(bytes.ToArray()));

        Assert.Equal(90, read.cd);
        Assert.Equal(2, read.enemys.Count);
        Assert.Equal("Ärger", read.enemys[0].roleName);
        Assert.Equal(5000000000L, read.enemys[0].btScore);
        Assert.Equal("hi", read.enemys[0].sign);
        Assert.Equal(13, read.enemys[1].rank);
        Assert.Equal("", read.enemys[1].sign);
        Assert.Equal(1, read.enemys[1].hero);
    }
}
