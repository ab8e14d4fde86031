/*
 * Shows the battle countdown. Each OnCountdown call picks the elite graphic or a numbered sprite
 * and replays the scale tween, and OnCountdownExit hides both.
 */
using UnityEngine;

public class BattleCountdown : MonoBehaviour {

    /// <summary>
    /// 倒计时图片处理
    /// </summary>
    public SpriteSwitch CountdownSprite;
    public GameObject EliteCountdown;
    public TweenScale CountdownTweenScale;


    public void OnCountdown( int c )
    {
        // In elite battles a count of 3 shows the elite graphic; any other case uses sprite index
        // c + 1, e.g. c = 2 uses index 3.
        if (BattleLogic.Instance.battleType == BattleType.Elite && c == 3)
        {
            CountdownSprite.gameObject.SetActive(false);
            EliteCountdown.SetActive(true);
        }
        else
        {
            EliteCountdown.SetActive(false);
            CountdownSprite.gameObject.SetActive(true);
            CountdownSprite.ChangeSprite(c + 1);
        }

        CountdownTweenScale.ResetToBeginning();
        CountdownTweenScale.PlayForward();
    }

    public void OnCountdownExit()
    {
        CountdownSprite.gameObject.SetActive(false);
        EliteCountdown.gameObject.SetActive(false);
    }
}
