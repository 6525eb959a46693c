/*
 * Wraps PlayerPrefs keys as static properties, each getter returning a default when its key is
 * missing, so settings and recorded shows persist between runs.
 */
using UnityEngine;

namespace MusicalFireworks
{

	#region prefs

	public static class Prefs
	{
		public const string Version = "1.0";
		static Prefs()
		{
			string savedVersion = PlayerPrefs.GetString("version", Version);
			if (Version != savedVersion)
			{
			}
		}

		public static bool DrawMode
		{
			get
			{
				return true;
			}
			
			set
			{
				PlayerPrefs.SetInt("draw mode", value ? 1 : 0);
			}
		}
		
		public static float MusicVolume
		{
			get
			{
				return PlayerPrefs.GetFloat("music volume", 1f);
			}
			
			set
			{
				PlayerPrefs.SetFloat("music volume", value);
			}
		}
		
		/// <summary>
		/// Enums are stored as ints; a missing key gives Sample here and Big for ZoomMode.
		/// </summary>
		public static BackgroundState BackgroundState
		{
			get
			{
				return (BackgroundState)PlayerPrefs.GetInt("background state", (int)BackgroundState.Sample);
			}
			
			set
			{
				PlayerPrefs.SetInt("background state", (int)value);
			}
		}
		
		/// <summary>
		/// Sample 5 is returned until a sample is chosen and saved.
		/// </summary>
		public static int BackgroundSampleIndex
		{
			get
			{
				return PlayerPrefs.GetInt("background sample index", 5);
			}
			
			set
			{
				PlayerPrefs.SetInt("background sample index", value);
			}
		}

	    /// <summary>
	    /// Written by SetBackgroundButton when the live camera background is chosen.
	    /// </summary>
	    public static int WebCamIndex
        {
            get	
            {
                return PlayerPrefs.GetInt("web cam index", 0);
            }
			
            set
            {
                PlayerPrefs.SetInt("web cam index", value);
            }
        }

	    /// <summary>
	    /// Holds FireworkShow XML; the empty default means nothing was saved, and
	    /// ActionSceneController then starts an empty show.
	    /// </summary>
	    public static string Show
		{
			get
			{
				return PlayerPrefs.GetString("show", string.Empty);
			}
			
			set
			{
				PlayerPrefs.SetString("show", value);
			}
		}

		/// <summary>
		/// Same as Show, but for the show recorded while the city content is active.
		/// </summary>
		public static string CityShow
		{
			get
			{
				return PlayerPrefs.GetString("city show", string.Empty);
			}
			
			set
			{
				PlayerPrefs.SetString("city show", value);
			}
		}


		public static CameraZoomMode ZoomMode
		{
			get
			{
				return (CameraZoomMode)PlayerPrefs.GetInt("zoom mode", (int)CameraZoomMode.Big);
			}
			
			set
			{
				PlayerPrefs.SetInt("zoom mode", (int)value);
			}
		}
		
		public static string CustomImagePath
		{
			get
			{
				return PlayerPrefs.GetString("custom image path", string.Empty);
			}
			
			set
			{
				PlayerPrefs.SetString("custom image path", value);
			}
		}
		
		public static float PlaybackOffset
		{
			get
			{
				return PlayerPrefs.GetFloat("music time offset", 0f);
			}
			
			set
			{
				PlayerPrefs.SetFloat("music time offset", value);
			}
		}
	}

	#endregion
}
