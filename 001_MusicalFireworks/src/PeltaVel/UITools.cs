using UnityEngine;

namespace PeltaVel
{
	/// <summary>
	/// Helpers for building UI lists at run time.
	/// </summary>
	public static class UITools
	{
		/// <summary>
		/// Clones template under its parent until the parent holds at least count children.
		/// </summary>
		public static void UISetCloneCount(GameObject template, int count)
		{
			Transform parent = template.transform.parent;
			for (int i = parent.childCount; i < count; i++)
			{
				GameObject clone = Object.Instantiate(template);
				clone.transform.SetParent(parent, false);
			}
		}
	}
}
