// Stand-in for TouchControlsKit, the on-screen controls: the touch screen is a device, so a control
// answers what the host fed in for it (Input.SetAxis).
using UnityEngine;

namespace TouchControlsKit
{
	public enum AxisType
	{
		X, Y
	}

	public static class TCKInput
	{
		public static float GetAxis(string controllerName, AxisType axisType)
		{
			return Input.GetAxis(controllerName);
		}
	}
}
