using UnityEngine;

namespace VisualizerStudio
{
	/// <summary>
	/// Makes textures from encoded image data.
	/// </summary>
	public static class Texture2DCreator
	{
		/// <summary>
		/// Decodes PNG or JPEG bytes; the texture takes the image's size.
		/// </summary>
		public static Texture2D FromBytes(byte[] bytes)
		{
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(bytes);
			return texture;
		}
	}
}
