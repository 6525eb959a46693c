/*
 * Drives a city scene where pad input fires fireworks, which can be recorded into a show and
 * played back in time. Awake loads the saved show from Prefs.CityShow, or starts an empty one.
 * During playback, Update fires each recorded firework once its time plus playbackOffset has
 * passed, and returns to Free after the show's duration. Recording appends a time and index entry
 * for each firework. StopButton stores the duration and saves the show as XML before the base
 * class resets the play state.
 */
using UnityEngine;

namespace MusicalFireworks
{
    public class CitySceneController : FireworkSceneController {
		[Header("City Scene Controller")]

		[SerializeField]
		private Transform camPivot;

		[SerializeField]
		private GameObject actionSceneLoader;

		private float camSpinVelocity;

		private float camPitch = 26;
		
		protected override void Awake () {
			base.Awake ();

			if (string.IsNullOrEmpty(Prefs.CityShow)) {
				show = new FireworkShow();
				show.FireworkArray = new System.Collections.Generic.List<FireworkShow.Firework>();
			
			} else {
				show = FireworkShow.CreateFromXml(Prefs.CityShow);
			}
		}
	
		void Update () {

			camPivot.Rotate(0, camSpinVelocity * Time.deltaTime, 0);

			switch (playState) {

				case PlayState.Free:
					break;

				case PlayState.PlayBack:
				{
					// The duration check comes first, so playback ends even if entries remain. At
					// most one firework fires per frame, so several that are due at once go out
					// over consecutive frames.
					if (Time.time - playbackTime > show.Duration+playbackOffset) {
						playState = PlayState.Free;
						playButton.SetActive(true);
						stopButton.SetActive(false);
					
					} else if (playbackIndex < show.FireworkArray.Count) {

						// Example: playbackTime 10, entry time 2.5 and offset 0 fire this entry
						// once Time.time passes 12.5.
						if (Time.time - playbackTime > show.FireworkArray[playbackIndex].time+playbackOffset) {

							FireworkShow.Firework firework = show.FireworkArray[playbackIndex];
							CreateFirework(firework.index);

							playbackIndex += 1;
						}
					}
					break;
				}

				case PlayState.Record:
					break;
			}
		}

		private void BackButton() {
			Instantiate(actionSceneLoader);
		}

		private void FireworkPad(Vector3 pos) {

			int fireworkIndex;
			// -1 picks a random index from 0 up to, but not including, the database length.
			if (this.fireworkIndex == -1) {
				fireworkIndex = Random.Range(0, fireworkDatabase.fireworks.Length);
			} else {
				fireworkIndex = this.fireworkIndex;
			}


			switch (playState) {
				case PlayState.Free:
				{
					CreateFirework(fireworkIndex);
				
					break;
				}
				case PlayState.PlayBack:
					CreateFirework(fireworkIndex);
				
					break;

				case PlayState.Record:
				{
					CreateFirework(fireworkIndex);

					FireworkShow.Firework firework = new FireworkShow.Firework();
					// Times are stored relative to the start of recording, matching how Update
					// compares against playbackTime.
					firework.time = Time.time - recordTime;
					firework.index = fireworkIndex;
					show.FireworkArray.Add(firework);
				
					break;
				}
			}
		}

		public override void StopButton() {

			switch (playState) {

				case PlayState.Free:
					break;

				case PlayState.PlayBack:
					break;

				case PlayState.Record:
					// Duration must be set before serializing, because playback uses it to decide
					// when to stop.
					show.Duration = (Time.time - recordTime);
					Prefs.CityShow = show.SerializeToXml();
					break;
			}

			// The base call comes last, so the Record case above still sees the Record state
			// before it becomes Free.
			base.StopButton();
		}


		private void CreateFirework(int index) {

			// Spawns at a fixed point, offset by a random point within a sphere of radius 24.
			GameObject go = Instantiate(fireworkDatabase.fireworks[index].Prefab, new Vector3(-0.9433413f, 66, -28.704472f) + Random.insideUnitSphere * 24, Quaternion.identity) as GameObject;
		}
	}
}
