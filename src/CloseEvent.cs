/*
 * Closes the window named after the assigned object when this object is clicked.
 */
using UnityEngine;

public class CloseEvent : MonoBehaviour
{

    public GameObject theGameObject;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnClick()
    {
        Singleton<UIManager>.Instance.removeWindowByName(theGameObject.name, null);
    }
}
