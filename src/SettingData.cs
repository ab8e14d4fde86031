/*
 * Holds client settings: battle speed, auto-sell quality flags from the server and a mute flag
 * persisted in PlayerPrefs.
 */
using LanveTo;
using UnityEngine;

public class SettingData 
{
    public float BattleSpeed = 1;

    public bool white = false;
    public bool green = false;
    public bool blue = false;
    public bool purple = false;

    public bool Mute
    {
        get
        {
            // mute caches three states: -1 not yet read, 1 muted, 2 not muted. A stored 0, which
            // GetInt also returns when the key is missing, reads as not muted.
            if (mute < 0)
            {
                mute = PlayerPrefs.GetInt("mute");
                // 兼容版本
                if (mute == 0)
                {
                    mute = 2;
                }
            }

            return mute == 1;
        }
        set
        {
            AudioManager.Instance.SetMute(value);
            mute = (value ? 1 : 2);
            PlayerPrefs.SetInt("mute", mute);
            PlayerPrefs.Save();
        }
    }

    private int mute = -1;

    public void SetSellData(W2C_AUTO_SELL msg)
    {
        // Each flag is on only when the message field equals 1.
        white = msg.white == 1;
        green = msg.green == 1;
        blue = msg.blue == 1;
        purple = msg.purple == 1;
    }
}
