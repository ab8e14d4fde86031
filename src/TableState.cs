/*
 * A tab toggle that, when switched on, sets SkillWindow's current grid type to the type assigned
 * in the inspector; switching off changes nothing.
 */
using UnityEngine;

public class TableState : MonoBehaviour
{

    public SkillGridType gridtype;
    void Awake()
    {
       UIToggle toggle =  GetComponent<UIToggle>();
       EventDelegate.Add(toggle.onChange, Toggle);
    }    

    void Toggle()
    {
        UIToggle toggle = UIToggle.current;
        if (toggle.value) {
            Singleton<UIManager>.Instance.getWindow<SkillWindow>().currGridType = this.gridtype;
        }      
    }
}
