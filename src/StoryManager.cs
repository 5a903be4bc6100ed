using UnityEngine;

/// <summary>
/// This class does nothing yet. Both of its Unity callbacks are empty.
/// </summary>
public class StoryManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
