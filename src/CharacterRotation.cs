/*
 * Spins the object around its Y axis: it follows a one-finger horizontal drag, and turns slowly on
 * its own when there is no drag.
 */
using UnityEngine;

public class CharacterRotation : MonoBehaviour {
	
	public Transform target;
	
	public float speed = 2;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.touchCount>0 && Input.GetTouch(0).phase==TouchPhase.Moved)
		{
			Vector2 deltaPos=Input.GetTouch(0).deltaPosition;
			// The rotation is in degrees. With speed 2, a 10-pixel drag and a 0.016 s frame, it
			// turns -10*2*0.8*0.016 = -0.256 degrees.
			transform.Rotate(new Vector3(0,-1*deltaPos.x*speed *0.8f * Time.deltaTime,0));	
		}
		else
		{
			// The idle spin is speed*0.1 degrees per second, which is 0.2 degrees per second at
			// the default speed of 2.
			transform.Rotate (0, -1*speed *0.1f * Time.deltaTime ,0);
		}
			

	}

}
