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
				offset.x = Offset(1f - scale.x, alignment == Alignment.Left, alignment == Alignment.Right);
			}
			else
			{
				// Taller than the screen: the top and bottom are cut.
				scale.y = textureAspect / screenAspect;
				offset.y = Offset(1f - scale.y, alignment == Alignment.Bottom, alignment == Alignment.Top);
			}

			Material material = GetComponent<Renderer>().material;
			material.mainTexture = texture;
			material.mainTextureScale = scale;
			material.mainTextureOffset = offset;
		}

		/// <summary>
		/// How much of the cut part lies before the view: none when the low edge stays, all when the
		/// high edge stays, else half.
		/// </summary>
		private static float Offset(float cut, bool keepLowEdge, bool keepHighEdge)
		{
			return keepLowEdge ? 0f : keepHighEdge ? cut : cut * 0.5f;
		}
	}
}
