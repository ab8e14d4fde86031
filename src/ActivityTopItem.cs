/*
 * Shows one banner of the top carousel by loading a texture from Resources/Textures/Activity named
 * by the data's strPicture. A click passes the stored activity id to callback, and clicks before
 * ShowUI are ignored.
 */
using UnityEngine;

public class ActivityTopItem : MonoBehaviour
{
    public UITexture bg;

    public System.Action<byte> callback;
    //数据依赖
    public ActivityData m_ActivityData;

    void Awake()
    {
        UIEventListener.Get(bg.gameObject).onClick = OnBgClick;
    }

    public void ShowUI(ActivityData data)
    {
        m_ActivityData = data;
        //加载图片
        Texture texture = Resources.Load("Textures/Activity/" + data.strPicture) as Texture;
        bg.mainTexture = texture;
    }

    void OnBgClick(GameObject go)
    {
        if(m_ActivityData == null)
        {
            return;
        }

        callback(m_ActivityData.iActivityId);
    }
}
