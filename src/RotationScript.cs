/*
 * Orbits the world origin about the vertical axis at one turn per second.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour {

	private float angle = 360f;
	private float time = 1.0f;
	private Vector3 axis = Vector3.up;


	void Start ()
	{

	}

	void Update ()
	{
		transform.RotateAround (Vector3.zero, axis, angle * Time.deltaTime/time);
		
		
		
	}
}
