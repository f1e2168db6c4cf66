using UnityEngine;

/// <summary>
/// No behaviour: Start and Update are both empty.
/// </summary>
public class GameLevelSaveHelper : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
