using UnityEngine;

/// <summary>
/// Player settings kept across runs in PlayerPrefs: the account name last used to log in.
/// </summary>
public class SettingManager
{
    private const string AccountKey = "Account";

    /// <summary>
    /// The remembered account name, or "" when none was saved.
    /// </summary>
    public void GetAccount(out string account)
    {
        account = PlayerPrefs.GetString(AccountKey, string.Empty);
    }

    public void SetAccount(string account)
    {
        PlayerPrefs.SetString(AccountKey, account);
        PlayerPrefs.Save();
    }
}
