/*
 * Holds leaderboard text keys and the latest rank messages keyed by an integer.
 */
using System.Collections.Generic;
using LanveTo;

public class RankingData
{
    //静态数据
    public string[] RankTitleList = {
        "Leaderboard1008",
        "Leaderboard1009",
        "Leaderboard1010",
        "Leaderboard1011",
        "Leaderboard1012",
		"Leaderboard1014",
        "Leaderboard1013",
    };

    /// <summary>
    /// Parallel to RankTitleList: the description at each position goes with the title at the same
    /// position.
    /// </summary>
    public string[] RankDesList = {
        "Leaderboard1015",
        "Leaderboard1016",
        "Leaderboard1017",
        "Leaderboard1018",
        "Leaderboard1019",
		"Leaderboard1021",
        "Leaderboard1020",
    };

    public Dictionary<int, W2C_RANK_COMM> RankingDic = new Dictionary<int, W2C_RANK_COMM>();

}
