// Stand-in for the Unity engine's UI (UnityEngine.UI): Text, Image and Button, with only the members
// that are called. Nothing is drawn; the example's `show` prints them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;

		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);

		/// <summary>Clamped to 0..1.</summary>
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0, 1); } }

		public void SetNativeSize()
		{
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>The scene's wiring: the calls that a tap makes.</summary>
		[Serializable]
		public class ButtonClickedEvent
		{
			List<Action> calls = new List<Action>();

			public void AddListener(Action call)
			{
				calls.Add(call);
			}

			public void Invoke()
			{
				foreach (Action call in calls.ToArray())
					call();
			}
		}
	}
}
