/*
 * Composes a player mail. The recipient comes from the shared write-mail info, either set already
 * or set by UpdateReciver when a friend is picked, and the body comes from the input field. Show
 * and every recipient change redraw the header and clear the body. Sending checks the recipient
 * and body, closes the panel, sends trimmed values through MailLogic, clears the fields and shows
 * a confirmation tip.
 */
using UnityEngine;


public class WriteMailPanel: MonoBehaviour {
    public UILabel MailType;
    public UILabel NameLable;
    public UIButton ChoseFriend;
    public UIButton SendBtn;
    public UIButton CloseBtn;
    public MailFriendsListPanel FriendPanel;
    public UIInput Content;
    public UILabel TipsLabel;
    UILabel inputlable;
    void Awake() {
        Content.defaultText = LanguageRead.TextById("mail1014");
        inputlable = Content.label;
        EventDelegate.Add(ChoseFriend.onClick,OnChoseFriendClick);
        EventDelegate.Add(SendBtn.onClick,OnSendBtnClick);
        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
        EventDelegate.Add(Content.onChange,OnInputChange);
    }

    void OnInputChange() {
        // Shows how many characters are left out of 140; for example, 25 typed characters show
        // 115.
        TipsLabel.text = LanguageRead.TextById("mail1004", 140 - Content.value.Length);
    }

    void OnCloseBtnClick() {
        ClosePanel();
    }

    void ClosePanel() {
        gameObject.SetActive(false);
    }

    void OnSendBtnClick() {
        // The recipient is checked before the body, so an empty form shows only the recipient tip.
        if (string.IsNullOrEmpty(GameData.Instance.mailData.writeMailInfo.recipientName))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("mail1024"), R2Color.eGreen);
            return;
        }
        if (string.IsNullOrEmpty(Content.value))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("mail1023"), R2Color.eGreen);
            return;
        }
        ClosePanel();
        // Trimming happens only here. A body of only spaces passes the check above and is sent
        // trimmed.
        Singleton<MailLogic>.Instance.ReqSendMail(GameData.Instance.mailData.writeMailInfo.recipientName.Trim(), Content.value.Trim());
        // Only the label is cleared here. The recipient name in the shared write-mail info is left
        // as it was.
        NameLable.text = string.Empty;
        Content.value = string.Empty;
        TipsManager.Instance.ShowTips(LanguageRead.TextById("mail1022"), R2Color.eYellow);
    }

    void OnChoseFriendClick() {
        FriendPanel.Show();
    }

    public void Show() {
        gameObject.SetActive(true);
        UpdateWriteInfo();
    }

    public void UpdateReciver(LanveTo.INFO_FRIEND_ITEM friend)
    {
        GameData.Instance.mailData.writeMailInfo.recipientName = friend.name;
        UpdateWriteInfo();
    }

    void UpdateWriteInfo() {
        string reciverName = GameData.Instance.mailData.writeMailInfo.recipientName;
        if (string.IsNullOrEmpty(reciverName))
        {
            NameLable.text = LanguageRead.TextById("mail1013");
            // Without a recipient, the hint text is drawn at alpha 103 of 255 with no outline. A
            // set name is drawn fully opaque with an outline.
            NameLable.color = new Color32(255, 255, 255, 103);
            NameLable.effectStyle = UILabel.Effect.None;
        }
        else {
            NameLable.text = reciverName;
            NameLable.color = new Color32(255, 255, 255, 255);
            NameLable.effectStyle = UILabel.Effect.Outline8;
        }
        // Type 1 shows To, and any other value shows Re.
        if (GameData.Instance.mailData.writeMailInfo.type == 1)
        {
            MailType.text = "To";
        }
        else {
            MailType.text = "Re";
        }
        // The body is cleared on every redraw, so picking a friend also discards any text already
        // typed.
        Content.value = string.Empty;
    }
}
