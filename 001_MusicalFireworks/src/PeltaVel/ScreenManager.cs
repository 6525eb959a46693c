using UnityEngine;

namespace PeltaVel
{
	/// <summary>
	/// Opens the scene's animated UI panels.
	/// </summary>
	public class ScreenManager : MonoBehaviour
	{
		public static ScreenManager Instance { get; private set; }

		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Shows the panel and starts its opening animation.
		/// </summary>
		public void OpenPanel(Animator anim)
		{
			anim.gameObject.SetActive(true);
			anim.SetBool("Open", true);
		}
	}
}
