using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start and Update are empty; this component has no runtime effect.
/// </summary>
public class InputChanger : MonoBehaviour {
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
