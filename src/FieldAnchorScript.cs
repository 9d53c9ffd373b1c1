/*
 * Sets isAvailable to false and turns the material black while a 2D collision touches this anchor,
 * and sets it back to true when the contact ends.
 */
using UnityEngine;

public class FieldAnchorScript : MonoBehaviour {
	
	public bool isAvailable;
	
	void Start() {
		isAvailable = true;
	}

	void Update() {
		
	}

	void OnCollisionEnter2D(Collision2D collision)
     {
        isAvailable = false;
        renderer.material.color = Color.black;

		print("collision");
	 }

	void OnCollisionExit2D(Collision2D collision)
     {
        isAvailable = true;
        print("exit");
     }

}
