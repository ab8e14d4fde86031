/*
 * Holds a reward id and amount; ids below 10000 multiply the amount by player level, e.g. 50 at
 * level 12 gives 600.
 */
using R2;
using UnityEngine;
using LanveTo;



public class Reward
{
    public Reward()
    {
    }

    public int iRewardId { get; set; }
    public int iRewardNum { get; set; }


    public void initData(int id, int num)
    {
        iRewardId = id;
        if (id < 10000)
        {
            iRewardNum = num * Singleton<GameData>.Instance.playerData.iLv;
        }
        else
        {
            iRewardNum = num;
        }
    }

}
