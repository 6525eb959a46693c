using UnityEngine;

namespace MusicalFireworks
{
	/// <summary>
	/// Shows a texture on the full-screen background, cropped to the screen's aspect instead of
	/// stretched.
	/// </summary>
	public class BackgroundPlane : MonoBehaviour
	{
		/// <summary>
		/// The part of a cropped image that stays in view.
		/// </summary>
		public enum Alignment
		{
			Center,
			Top,
			Bottom,
			Left,
			Right
		}

		public void SetTexture(Texture texture)
		{
			SetTexture(texture, Alignment.Center);
		}

		public void SetTexture(Texture texture, Alignment alignment)
		{
			float screenAspect = (float)Screen.width / Screen.height;
			float textureAspect = (float)texture.width / texture.height;

			Vector2 scale = Vector2.one;
			Vector2 offset = Vector2.zero;
			if (textureAspect > screenAspect)
			{
				// Wider than the screen: the sides are cut.
				scale.x = screenAspect / textureAspect;
				if (alignment == Alignment.Left)
					offset.x = 0f;
				else if (alignment == Alignment.Right)
					offset.x = 1f - scale.x;
				else
					offset.x = (1f - scale.x) * 0.5f;
			}
			else
			{
				// Taller than the screen: the top and bottom are cut.
				scale.y = textureAspect / screenAspect;
				if (alignment == Alignment.Bottom)
					offset.y = 0f;
				else if (alignment == Alignment.Top)
					offset.y = 1f - scale.y;
				else
					offset.y = (1f - scale.y) * 0.5f;
			}

			Material material = GetComponent<Renderer>().material;
			material.mainTexture = texture;
			material.mainTextureScale = scale;
			material.mainTextureOffset = offset;
		}
	}
}
