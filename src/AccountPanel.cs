/*
 * Prefills the account input with the stored account name, copies that name into the game's login
 * data, and on the start button sends whatever is typed to LoginWindow.Login.
 */
using UnityEngine;

public class AccountPanel : MonoBehaviour
{
    public UIInput accountInput;
    public UIButton StarBtn;

    string name;
    string password;

    void Awake()
    {
        EventDelegate.Add(this.StarBtn.onClick, this.OnStartClick);
    }

    public void Show()
    {
        Singleton<SettingManager>.Instance.GetAccount(out name);

        Singleton<GameData>.Instance.loginData.AccName = name;
        accountInput.value = name;
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    void OnStartClick()
    {
        UIManager.Instance.getWindow<LoginWindow>().Login(accountInput.value);
    }
}
