using UnityEngine;
using ZenviNo;

namespace VisualizerStudio.FritzLib
{
	/// <summary>
	/// A pointer at the mouse position whose button is the space bar.
	/// </summary>
	public class SpaceBarInputSource : IInteractionSource
	{
		public Vector2 Position
		{
			get
			{
				return Input.mousePosition;
			}
		}

		public bool IsReleased
		{
			get
			{
				return Input.GetKeyUp(KeyCode.Space);
			}
		}
	}
}
