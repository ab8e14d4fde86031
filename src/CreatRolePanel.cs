/*
 * Drives the role-creation screen. CreatRolePanel.Show fills six ChoseRoleItem slots with every
 * career and sex pairing, gives each slot the panel's callback, and selects the first. The
 * callback keeps one highlighted selection and shows that career's description texts. The name box
 * starts with a random name for the selected sex, and the create button sends the selected career,
 * sex and typed name to SysLogin.
 */
using UnityEngine;
public class ChoseRoleItem : MonoBehaviour
{
    public SpriteSwitch RoleIcon;
    public SpriteSwitch careerss;
    public GameObject SelectedGo;
    public int mcareer;
    public int msex;

    private bool mSelected;

    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = ClickBtn;
    }

    void ClickBtn(GameObject go)
    {
        if (callback != null)
        {
            callback(this);
        }
        this.Select(true);
    }
    public System.Action<ChoseRoleItem> callback;
    public void Show(int career, int sex)
    {
        this.SelectedGo.SetActive(false);
        // Each career gets two adjacent sprite indices: career 2 gives 3 for sex 1 and 4 for sex
        // 0.
        int i = 2 * career - sex;
        RoleIcon.ChangeSprite(i);
        careerss.ChangeSprite(career);
        mcareer = career;
        msex = sex;
    }

    public void Select(bool se)
    {
        SelectedGo.SetActive(se);
    }
}

public class CreatRolePanel : MonoBehaviour
{
    public ChoseRoleItem[] roles;
    public UILabel roledes;
    public UILabel roleKey;
    public UIInput NameInput;
    public UIButton randomBtn;
    public UIButton CreatBtn;

    ChoseRoleItem selected;

    void Awake()
    {
        EventDelegate.Add(this.randomBtn.onClick, this.onRandowClick);
        EventDelegate.Add(this.CreatBtn.onClick, this.onCreatBtnClick);
    }

    void onCreatBtnClick()
    {
        // Show sets selected before this can run; an empty name only shows a red tip.
        if (!string.IsNullOrEmpty(NameInput.value))
        {
            Singleton<SysLogin>.Instance.reqCreatRole((byte)this.selected.mcareer, NameInput.value, this.selected.msex);
        }
        else
        {
            TipsManager.Instance.ShowTips("角色名不能为空", R2Color.Red);
        }
    }

    void onRandowClick()
    {
        NameInput.value = this.GetRandomName();
    }

    string GetRandomName()
    {
        return NameFactory.Instance.CreatName((Sex)this.selected.msex);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        for (int i = 1; i <= 3; i++)
        {
            for (int j = 1; j >= 0; j--)
            {
                // Slot 2 + i - 3j puts sex 1 in slots 0 to 2 and sex 0 in slots 3 to 5; for
                // example, i=1, j=1 gives 0 and i=3, j=0 gives 5.
                roles[2 + i - 3 * j].Show(i, j);
                roles[2 + i - 3 * j].callback = callback;
            }
        }
        // This must come before the random name below, which reads the selected item's sex.
        callback(roles[0]);
        //init rand
        NameInput.value = this.GetRandomName();
    }

    void callback(ChoseRoleItem obj)
    {
        // Only the first selection is highlighted here; after that the old item is cleared, and
        // ClickBtn highlights the clicked one once this returns.
        if (selected != obj)
        {
            if (selected != null)
            {
                selected.Select(false);
            }
            else
            {
                obj.Select(true);
            }
            selected = obj;
        }
        else
        {
            return;
        }
        switch (obj.mcareer)
        {
            case 1:
                roledes.text = LanguageRead.TextById("loading1007");
                roleKey.text = LanguageRead.TextById("loading1008");
                break;
            case 2:
                roledes.text = LanguageRead.TextById("loading1009");
                roleKey.text = LanguageRead.TextById("loading1010");
                break;
            case 3:
                roledes.text = LanguageRead.TextById("loading1011");
                roleKey.text = LanguageRead.TextById("loading1012");
                break;
        }
    }
}
