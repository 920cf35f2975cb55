using UnityEngine;

/// <summary>
/// Bootstrap scene that moves straight on to the "kbc" scene.
/// </summary>
public class LoadMainScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Application.LoadLevel("kbc");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
