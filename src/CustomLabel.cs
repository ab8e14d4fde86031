/*
 * Awake calls OnStart, then, if LanID is set, replaces the text with LanguageRead.TextById(LanID).
 */
using UnityEngine;


public class CustomLabel : UILabel
{
    [HideInInspector]
    [SerializeField]
    private string LanID = string.Empty;

    protected void Awake()
    {
        OnStart();
        if (!string.IsNullOrEmpty(LanID))
        {
            this.text = LanguageRead.TextById(LanID);
        }
    }
}
