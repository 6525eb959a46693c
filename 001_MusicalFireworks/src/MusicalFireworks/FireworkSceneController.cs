/*
 * Base class for firework scenes. It holds shared UI references, the selected firework index, and
 * a play state that moves between Free, Record and PlayBack. The Record and Play buttons restart
 * the music from the start and stamp recordTime or playbackTime with Time.time, which derived
 * scenes compare against show timings. Stop returns to Free. The play and stop buttons are toggled
 * so only one is visible while a mode runs. Other handlers take the firework index from a button
 * name, set and save the music volume, or switch the clip to one of six sample songs.
 */
using UnityEngine;
using System;
using Stores;
using ZenviNo;
using UnityEngine.UI;
using VisualizerStudio.FritzLib;
using VisualizerStudio;

namespace MusicalFireworks
{
    public abstract class FireworkSceneController : MonoBehaviour {

        [SerializeField]
        protected GameObject mainContent;

		[SerializeField]
		protected GameObject stopButton;

		[SerializeField]
		protected GameObject playButton;

		[SerializeField]
		protected AudioSource music;

        [SerializeField]
        protected Slider musicSlider;

        [SerializeField]
        protected GameObject cashRegisterSound;

        [SerializeField]
        protected AudioClip[] musicClips;

		[SerializeField]
		protected FireworkDatabase fireworkDatabase;

		/// <summary>
		/// Selected firework index; CitySceneController treats -1 as a random pick on each pad
		/// press.
		/// </summary>
		protected int fireworkIndex;

		protected float recordTime;

		protected PlayState playState;

		protected int lastScreenWidth;
		protected int lastScreenHeight;
		/// <summary>
		/// RecordButton fills show when mainContent is active, and cityShow otherwise.
		/// </summary>
		protected FireworkShow show;
        protected FireworkShow cityShow;
		protected float playbackTime;
		protected int playbackIndex;

		protected bool randomMode = true;

		protected SpaceBarInputSource spaceBarSource = new SpaceBarInputSource();

		protected Texture2D customImage;
		protected bool hasProductData = false;

        protected MusicSource currentMusicSource;

        protected float playbackOffset;

        //Properties
        public int SelectChosenOne
        {
            get { return fireworkIndex; }
        }

	    //Methods
		protected virtual void Awake() {

			lastScreenWidth = Screen.width;
			lastScreenHeight = Screen.height;

            currentMusicSource = MusicSource.SampleSong;
			playState = PlayState.Free;

			playButton.SetActive(true);
			stopButton.SetActive(false);
		}

        public void FirworkSelectButton(GameObject sender)
        {
            // Sender names are "Button " followed by the index, e.g. "Button 7" gives 7.
            // Convert.ToInt32 throws a FormatException if the rest is not a number.
            string indexString = sender.name.Substring("Button ".Length);
            fireworkIndex = Convert.ToInt32(indexString);
        }

        public void SetSelectedFireworkIndex(int newIndex)
        {
            fireworkIndex = newIndex;
        }

        public void CustomMusicButton()
        {
            music.Stop();
            currentMusicSource = MusicSource.iPodLibrary;
        }

        public void MusicSlider(float value)
        {
            music.volume = value;
            // The volume is also written to Prefs, so the chosen level is stored beyond this
            // scene.
            Prefs.MusicVolume = value;
        }

        public virtual void RecordButton() {
			playState = PlayState.Record;

			playButton.SetActive(false);
			stopButton.SetActive(true);

			recordTime = Time.time;

			// Stopping before playing restarts the clip from the beginning, so recorded times line
			// up with the music.
			music.Stop();
			music.Play ();

			// A new recording replaces the previous show in memory; only derived classes decide
			// whether to save it.
			if (mainContent.activeSelf) {
				show = new FireworkShow();
				show.FireworkArray = new System.Collections.Generic.List<FireworkShow.Firework>();
			} else {
				cityShow = new FireworkShow();
				cityShow.FireworkArray = new System.Collections.Generic.List<FireworkShow.Firework>();
			}
		}

		public virtual void StopButton() {

			switch (playState) {
				case PlayState.Free:
					break;

				case PlayState.PlayBack:
				{
					playState = PlayState.Free;

					playButton.SetActive(true);
					stopButton.SetActive(false);
					break;
				}

				case PlayState.Record:
				{
					playState = PlayState.Free;

					playButton.SetActive(true);
					stopButton.SetActive(false);
					break;
				}
			}
		}

		public virtual void PlayButton() {
			playState = PlayState.PlayBack;

			playButton.SetActive(false);
			stopButton.SetActive(true);

			music.Stop ();
			music.Play ();

			// Resetting playbackIndex to 0 makes playback start again from the first recorded
			// firework.
			playbackTime = Time.time;
			playbackIndex = 0;
		}

        void MusicSampleButton(ZenviNo.Button sender)
        {
            if (currentMusicSource == MusicSource.iPodLibrary)
            {
            }

            currentMusicSource = MusicSource.SampleSong;
            music.Stop();

            // Names "Sample 1" to "Sample 6" map to musicClips[0] to musicClips[5], so the array
            // needs six entries. Any other name keeps the current clip but still restarts it.
            if (sender.name == "Sample 1")
            {
                music.clip = musicClips[0];
            }
            else if (sender.name == "Sample 2")
            {
                music.clip = musicClips[1];
            }
            else if (sender.name == "Sample 3")
            {
                music.clip = musicClips[2];
            }
            else if (sender.name == "Sample 4")
            {
                music.clip = musicClips[3];
            }
            else if (sender.name == "Sample 5")
            {
                music.clip = musicClips[4];
            }
            else if (sender.name == "Sample 6")
            {
                music.clip = musicClips[5];
            }

            music.Play();
        }
	}
}
