using UnityEngine;

/// <summary>
/// Both methods are empty; attaching this changes nothing at runtime.
/// </summary>
public class ProtoWallRun : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
