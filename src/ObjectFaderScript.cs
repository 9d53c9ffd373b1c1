using UnityEngine;

/// <summary>
/// Has no behaviour of its own; it only adds a component type.
/// </summary>
public class ObjectFaderScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
