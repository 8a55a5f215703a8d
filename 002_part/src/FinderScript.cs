using UnityEngine;

public class FinderScript : MonoBehaviour {

    public Animator[] Animators;

    // Use this for initialization
    void Start () {
        // Collects only Animators active at Start; ones spawned later are missing.
        Animators = FindObjectsOfType<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
