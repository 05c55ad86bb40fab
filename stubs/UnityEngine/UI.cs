// Stand-in for the Unity engine: the UI components the game's scripts use.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		float fill;
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
	}
}
