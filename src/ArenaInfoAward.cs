/// <summary>
/// Arena reward for one rank, taken from R2CfgArenaReward: diamonds (gem), honor and soul.
/// </summary>
public class ArenaInfoAward
{
    public int gem;
    public int honor;
    public int soul;

    public ArenaInfoAward()
    {
    }
}
