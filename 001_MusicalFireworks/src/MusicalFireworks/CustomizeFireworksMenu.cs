using System.Collections.Generic;
using UnityEngine;

namespace MusicalFireworks
{
	/// <summary>
	/// Menu for choosing the fireworks used in random mode; chosenOnes holds their database indices.
	/// </summary>
	public class CustomizeFireworksMenu : MonoBehaviour
	{
		public static List<int> chosenOnes = new List<int> { 0, 1, 2 };
	}
}
