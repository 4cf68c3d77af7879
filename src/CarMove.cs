/*
 * Each frame, sums touch and keyboard axes, yaws the car only while there is throttle input, and
 * moves it forward or back through its CharacterController.
 */
using UnityEngine;
using TouchControlsKit;

public class CarMove : MonoBehaviour {

	CharacterController controller;
	Transform m_Transform;

	void Awake () {

		controller = GetComponent<CharacterController> ();
		m_Transform = transform;

	}

	void Update () {

		float x = TCKInput.GetAxis ("steeringWheel", AxisType.X) + Input.GetAxis ("Horizontal");
		float y = TCKInput.GetAxis ("moveJoystick", AxisType.Y) + Input.GetAxis ("Vertical");

		if (y != 0) {

			m_Transform.Rotate (0,x,0);

		}

		// Full throttle (y = 1) gives 5 units per second, about 0.083 units per frame at 60 fps.
		var direction = m_Transform.forward * y * 5;


		direction *= Time.deltaTime;
		controller.Move (direction);


	}

}
