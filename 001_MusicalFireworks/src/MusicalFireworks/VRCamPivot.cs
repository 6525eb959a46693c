using UnityEngine;

namespace MusicalFireworks
{
	/// <summary>
	/// Turns the camera with the device's gyroscope while enabled, so the view follows the device.
	/// </summary>
	public class VRCamPivot : MonoBehaviour
	{
		private void OnEnable()
		{
			Input.gyro.enabled = true;
		}

		private void Update()
		{
			// The gyroscope's frame is right-handed; flip it into Unity's and tilt so that holding
			// the device upright looks at the horizon.
			Quaternion att = Input.gyro.attitude;
			transform.localRotation = Quaternion.Euler(90f, 0f, 0f) * new Quaternion(att.x, att.y, -att.z, -att.w);
		}
	}
}
