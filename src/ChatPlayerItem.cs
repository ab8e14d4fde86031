/*
 * Shows one player row in the chat panel and opens that player's equipment window when clicked.
 * Show must run before a click so that playerId holds the chosen player.
 */
using UnityEngine;
using OBRANOR.Config;



public class ChatPlayerItem : MonoBehaviour {

    public UISprite icon;
    public UILabel lv;
    public UILabel name;
    public int playerId;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = Onclick;
    }

    void Onclick(GameObject go)
    {
        // The callback runs on the opened window and passes the id stored by the last Show.
        Singleton<UIManager>.Instance.openDialogWindow<FriendEquipWindow>(delegate(FriendEquipWindow c)
        {
            c.SetPlayerUID(playerId);
        });

    }

    public void Show(chatPlayer player)
    {
        playerId = player.playerID;
        gameObject.SetActive(true);
        // The portrait comes from the hero config for the player's caceer, using the sex value as
        // an index into its icon array.
        R2CfgHero cfg = R2ConfigBase<int, R2CfgHero>.dataMap.Get(player.caceer);
        icon.spriteName = cfg.icon[player.sex];
        lv.text = "LV." + player.lv;
        name.text = player.Name;
    }
}
