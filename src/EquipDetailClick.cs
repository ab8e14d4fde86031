/*
 * Handles NGUI clicks on an equipment detail control: a CloseBtn closes the window named after
 * theGameObject, while InsertBtn and any other type do nothing.
 */
using UnityEngine;

public class EquipDetailClick : MonoBehaviour
{
    
    public ClickEquipObjType clickType; //点击对象类型
    /// <summary>
    /// Must be the window's root object, since its name identifies the window to remove.
    /// </summary>
    public GameObject theGameObject;    //当前窗口gameObject

    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }

    #region  对象本身响应的顾虑函数
    void OnClick()
    {
        switch (clickType)
        {
            case ClickEquipObjType.CloseBtn:
                Singleton<UIManager>.Instance.removeWindowByName(theGameObject.name);
                break;
            case ClickEquipObjType.InsertBtn:
                break;
            default:
                break;
        }
    }
    
    #endregion
}
