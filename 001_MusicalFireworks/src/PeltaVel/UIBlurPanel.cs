using UnityEngine;

namespace PeltaVel
{
	/// <summary>
	/// A UI panel blurring what lies behind it; the blur is drawn by its material, and Disabled
	/// turns it off for every panel.
	/// </summary>
	public class UIBlurPanel : MonoBehaviour
	{
		public static bool Disabled;
	}
}
