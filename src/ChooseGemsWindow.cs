using UnityEngine;

/// <summary>
/// Window with no behaviour of its own beyond WindowBase.
/// </summary>
public class ChooseGemsWindow :WindowBase{
    void Awake() {
        
    }
    // Use this for initialization
    void Start () {
	
	}

}
