using UnityEngine;

namespace MusicalFireworks
{
	/// <summary>
	/// The scene's fireworks, by index: the icon shown on its button, the prefab launched and how
	/// it is launched.
	/// </summary>
	public class FireworkDatabase : MonoBehaviour
	{
		public enum FireworkBehaviour
		{
			Standard,
			Streamer
		}

		[System.Serializable]
		public class Firework
		{
			public Sprite Icon;
			public GameObject Prefab;
			public FireworkBehaviour Behaviour;
		}

		public Firework[] fireworks;
	}
}
