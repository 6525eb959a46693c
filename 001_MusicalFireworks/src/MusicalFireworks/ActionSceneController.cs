/*
 * Drives the interactive fireworks scene: pointer events on the firework pad become fireworks at
 * world points, and in record mode each one is also added with its time to a FireworkShow that
 * StopButton saves as XML in Prefs. Two shows are kept, show and cityShow, and every method picks
 * between them by whether mainContent is active. Update replays the chosen show by firing each
 * recorded entry once its time has passed, and restarts it once its duration, if over five
 * seconds, has elapsed. Awake loads both shows and the saved zoom, and when streamerGame is set it
 * starts a streamer minigame: a coroutine spawns rising objects, LateUpdate keeps a tap button
 * over each, and a repeating call culls the ones that leave the screen.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using ZenviNo;
using PeltaVel;
using Stores;
using VisualizerStudio;

namespace MusicalFireworks
{
	public class ActionSceneController : FireworkSceneController
	{
		/// <summary>
		/// Pairs a sample background image with the alignment handed to BackgroundPlane.SetTexture;
		/// SetBackgroundToSample reads these entries from backgroundTextures2.
		/// </summary>
		[System.Serializable]
		public class BackgroundTexture
		{
			public Texture2D image;
			public BackgroundPlane.Alignment alignment;
		}
		
		[SerializeField] private GameObject shareButton;
		[SerializeField] private GameObject chosenOnes;
		[SerializeField] private GameObject recordingHUD;
		[SerializeField] private GameObject mainHUD;
		[SerializeField] private GameObject screenCaptureHUD;
		[SerializeField] private GameObject recordShowController;
		[SerializeField] private Animator storePopup;
		[SerializeField] private GameObject customBackgroundsGrid;
		[SerializeField] private BackgroundPlane backgroundPlane;
		[SerializeField] private BackgroundTexture[] backgroundTextures2;
        [SerializeField] private GameObject citySceneLoader;
        [SerializeField] private GameObject recordPopup;
        [SerializeField] private GameObject zoomButton;
		[SerializeField] private UnityEngine.UI.Text zoomText;
		[SerializeField] private Material zoomInButtonMaterial;
		[SerializeField] private Material zoomOutButtonMaterial;
		[SerializeField] private ParticleSystem[] streamers;
		[SerializeField] private ParticleSystem[] fireworkDraggablePrefabs;
		[SerializeField] private List<UnityEngine.iOS.DeviceGeneration> disableBlurDevices;
		/// <summary>
		/// One emitter per pointer currently dragging on the pad, each named by its pointer id so
		/// FireworkPadDrag and FireworkPadRelease can find it again.
		/// </summary>
		private List<ParticleSystem> painterEmitters = new List<ParticleSystem>();

		/// <summary>
		/// Maps to Screen.sleepTimeout: false keeps the screen awake with NeverSleep, true hands
		/// the timeout back to the system setting.
		/// </summary>
		public bool ScreenCanDarken
		{
			get
			{
				return Screen.sleepTimeout != SleepTimeout.NeverSleep;
			}
			
			set
			{
				Screen.sleepTimeout = value ? SleepTimeout.SystemSetting : SleepTimeout.NeverSleep;
			}
		}
		
		/// <summary>
		/// Set through SetCamZoomMode so the zoom button text stays in step; in main content Big
		/// places taps 50 units from the camera and Small 100.
		/// </summary>
		private CameraZoomMode camZoomMode;
		/// <summary>
		/// Created once by SetBackgroundToWebCam and then reused; SetBackgroundButton and
		/// SetBackgroundToSample stop it when the background switches away.
		/// </summary>
		private WebCamTexture webTex;

        [SerializeField] private GameObject streamerPrefab;
        [SerializeField] private Transform streamerButtonsParent;
        [SerializeField] private bool streamerGame;
        /// <summary>
        /// Live streamers in spawn order; entry i is paired with streamer button child i by
        /// UpdateStreamerButtons.
        /// </summary>
        private List<GameObject> currentStreamers = new List<GameObject>();
        /// <summary>
        /// Counts streamers culled by CleanUpLostStreamers after rising off the top of the screen
        /// untapped.
        /// </summary>
        private int lostStreamersCount = 0;
		
		private void OnApplicationPause(bool pause)
		{
			if(!pause)SilenceMusicIfBackgroundMusicIsPlaying();
		}

		void SilenceMusicIfBackgroundMusicIsPlaying()
		{

		}
		
		protected override void Awake()
		{
			base.Awake();
			// A drag starts after about a tenth of an inch of movement; at 326 dpi this is
			// ceil(32.6) = 33 pixels.
			UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = Mathf.CeilToInt(Screen.dpi * 0.1f);
			
			// Restarts the music from the first clip so the scene opens with it.
			music.Stop();
			music.clip = musicClips[0];
			music.Play();
			SilenceMusicIfBackgroundMusicIsPlaying();
			
			UIBlurPanel.Disabled = true;
			
			Shader.WarmupAllShaders();
			

			// Sample 10 is the startup background, so backgroundTextures2 needs at least 11
			// entries.
			SetBackgroundToSample( 10 );
			// Restores the zoom last saved by CamZoomButton, Big when none was saved.
			SetCamZoomMode( Prefs.ZoomMode );
			
			#region load shows
			// An empty saved string means nothing was recorded yet, so an empty show with a
			// non-null FireworkArray is made; recording appends to that list and playback indexes
			// into it.
			if(string.IsNullOrEmpty(Prefs.Show))
			{
				show = new FireworkShow();
				show.FireworkArray = new List<FireworkShow.Firework>();
			}
			else
			{
				show = FireworkShow.CreateFromXml(Prefs.Show);
			}

			if(string.IsNullOrEmpty(Prefs.CityShow))
			{
				cityShow = new FireworkShow();
				cityShow.FireworkArray = new List<FireworkShow.Firework>();
			}
			else
			{
				cityShow = FireworkShow.CreateFromXml(Prefs.CityShow);
			}
			#endregion

            // Streamer setup
            if (streamerGame)
            {
                // Spawning, culling every 0.5 s starting half a second in, and the button overlay
                // take over input, so the touch pad is found by name and hidden.
                StartCoroutine(CreateStreamerCoroutine());
                InvokeRepeating("CleanUpLostStreamers", 0.5f, 0.5f);
                streamerButtonsParent.gameObject.SetActive(true);
                GameObject.Find("Firework TouchPad").SetActive(false);
            }
        }

        /// <summary>
        /// Runs for the life of the component: while streamerGame is off it waits a frame at a
        /// time, otherwise it spawns a streamer at a random x between the screen edges, 50 units
        /// deep and 40 below the origin, then waits 1 s (40% chance) or 2 s.
        /// </summary>
        private IEnumerator CreateStreamerCoroutine()
        {
            while (true)
            {
                if (!streamerGame)
                {
                    yield return null;
                    continue;
                }

                const int depth = 50;
                // The screen edges are projected at the spawn depth so the random x stays in view
                // at that distance.
                var leftScreenWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, depth)).x;
                var rightScreenWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, depth)).x;

                var newStreamer = Instantiate(streamerPrefab,
                                              new Vector3(UnityEngine.Random.Range(leftScreenWorldPosition, rightScreenWorldPosition), -40, depth),
                                              Quaternion.identity) as GameObject;
                currentStreamers.Add(newStreamer);

                var randomValue = UnityEngine.Random.value;
                if (randomValue < 0.4f)
                    yield return new WaitForSeconds(1.0f);
                else
                    yield return new WaitForSeconds(2.0f);
            }
        }

        /// <summary>
        /// Keeps one button per live streamer, placed over the streamer's screen point and named
        /// with its list index, which OnStreamerButton_Tapped parses back; children past the
        /// streamer count are hidden.
        /// </summary>
        private void UpdateStreamerButtons()
        {
            if (!streamerGame)
                return;

            // Called with the first child and the streamer count before the loop walks every child
            // of the parent.
            UITools.UISetCloneCount(streamerButtonsParent.transform.GetChild(0).gameObject, currentStreamers.Count);
            for (int i = 0; i < streamerButtonsParent.childCount; i++)
            {
                var button = streamerButtonsParent.GetChild(i);
                if (i < currentStreamers.Count)
                {
                    button.gameObject.SetActive(true);
                    var buttonScreenPosition = Camera.main.WorldToScreenPoint(currentStreamers[i].transform.position);
                    // Only x and y follow the streamer; the button keeps its own z.
                    button.position = new Vector3(buttonScreenPosition.x, buttonScreenPosition.y, button.position.z);
                    button.name = i.ToString();
                }
                else
                    button.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The index read from the button name picks the streamer; a random firework from
        /// CustomizeFireworksMenu.chosenOnes goes off at its position, then the streamer dies and
        /// leaves the list, shifting later entries down until the next LateUpdate renames the
        /// buttons.
        /// </summary>
        public void OnStreamerButton_Tapped(GameObject sender)
        {
            int streamerIndex = int.Parse(sender.name);
            var streamer = currentStreamers[streamerIndex];
            var position = streamer.transform.position;
            // chosenOnes must hold at least one index here, since Random.Range picks from 0 up to
            // its count.
            CreateFirework(CustomizeFireworksMenu.chosenOnes[UnityEngine.Random.Range(0, CustomizeFireworksMenu.chosenOnes.Count)], position);
            streamer.GetComponent<global::Streamer>().Die(false);
            currentStreamers.RemoveAt(streamerIndex);
        }

        /// <summary>
        /// Removes streamers whose screen y is above the top edge, counting each as lost. After
        /// RemoveAt the next streamer moves into slot i, so i steps back to check it; with lost
        /// streamers in slots 0 and 1, both go in the same pass.
        /// </summary>
        private void CleanUpLostStreamers()
        {
            for (int i = 0; i < currentStreamers.Count; i++)
            {
                var streamer = currentStreamers[i];
                var streamerPosition = Camera.main.WorldToScreenPoint(currentStreamers[i].transform.position);
                if (streamerPosition.y > Screen.height)
                {
                    streamer.GetComponent<global::Streamer>().Die(false);
                    currentStreamers.RemoveAt(i);
                    i--;
                    lostStreamersCount++;
                }
            }
        }
		
		/// <summary>
		/// Runs after every Update of the frame, so the buttons are placed from positions as that
		/// frame's Update calls left them.
		/// </summary>
		private void LateUpdate()
		{
            if (streamerGame)
            {
                UpdateStreamerButtons();
            }
		}
		
		private void Update()
		{
			switch(playState)
			{
			case PlayState.Free:
				break;
			// Plays back the show of the active content: shw is show while mainContent is active,
			// else cityShow.
			case PlayState.PlayBack:
                    FireworkShow shw;
                    if (this.mainContent.activeSelf)
                    {
                        shw = show;
                    }
                    else
                    {
                        shw = cityShow;
                    }
                //if we have reached the end of the show
				if (Time.time - playbackTime > shw.Duration + playbackOffset && shw.Duration > 5f)
				{
					// Restart case: with Duration 30 and playbackOffset 0.5, once 30.5 s have
					// passed since playbackTime the clock, the index and the music time go back to
					// zero. Shows of 5 s or less never restart.
					playbackTime = Time.time;
					playbackIndex = 0;
					music.time = 0;
				}
				else //otherwise continue playing back show
				{
					// At most one firework fires per frame: an entry goes off once the elapsed
					// time passes its recorded time plus the offset, and playbackIndex moves on.
					// Past the last entry nothing fires until the restart.
					if (shw.FireworkArray.Count > playbackIndex)
					{
						if (Time.time - playbackTime > shw.FireworkArray[playbackIndex].time + playbackOffset)
						{
							FireworkShow.Firework f = shw.FireworkArray[playbackIndex];
						
							CreateFirework(f.index, f.position);

							playbackIndex++;
						}
					}
				}
				break;
			case PlayState.Record:
				break;
			}
		}
		
		
		/// <summary>
		/// Opens the recording controller if the recording product is bought or its trial is still
		/// valid; otherwise opens the store popup through ScreenManager.
		/// </summary>
		public void RecordToolbarBttn_Clicked()
		{
			if(IAPInventoryManager.HasPurchasedProductWithID("com.zenvino.musicalfireworks.enablerecording"))
			{
				recordShowController.SetActive(true);
			}
			else if(IAPTrialManager.IsTrialForProductStillValid("com.zenvino.musicalfireworks.enablerecording"))
			{
				recordShowController.SetActive(true);
			}
			else
			{
                ScreenManager.Instance.OpenPanel(storePopup);
			}
		}
		
		
		/// <summary>
		/// Turns on emission of one randomly picked streamer system; StreamerButtonUp turns all of
		/// them off again.
		/// </summary>
		private void StreamerButtonDown()
		{
            streamers[UnityEngine.Random.Range(0, streamers.Length)].enableEmission = true;
		}
		
		private void StreamerButtonUp()
		{
            for (int i = 0; i < streamers.Length; i++)
            {
                streamers[i].enableEmission = false;
            }
		}

	    private void PlayCityButton()
	    {
	        Instantiate(citySceneLoader);
	    }
		
		/// <summary>
		/// Random mode draws each firework from CustomizeFireworksMenu.chosenOnes, so the
		/// chosenOnes panel is hidden, made non-interactive and stops catching raycasts while it is
		/// on.
		/// </summary>
		public void RandomToggle(bool on)
		{
			randomMode = on;

			CanvasGroup cg = chosenOnes.GetComponent<CanvasGroup>();
			cg.interactable = !on;
			cg.alpha = on ? 0f : 1f;
			cg.blocksRaycasts = !on;
		}
		
		/// <summary>
		/// Turns a pad tap into a firework at the world point under the finger, 50 units from the
		/// camera in Big zoom or city content, else 100. Free falls through to PlayBack, so both
		/// only launch; Record also appends the firework with its time to the active show.
		/// </summary>
		public void FireworkPad(UnityEngine.EventSystems.BaseEventData eventData)
		{
			UnityEngine.EventSystems.PointerEventData pointerEvent = eventData as UnityEngine.EventSystems.PointerEventData;
			float camDistance = camZoomMode == CameraZoomMode.Big ? 50 : 100;
            if (!this.mainContent.activeSelf)
            {
                camDistance = 50;
            }
			
			Vector3 clickPos = Camera.main.ScreenToWorldPoint(new Vector3(pointerEvent.position.x, pointerEvent.position.y, camDistance));
			
            switch (playState)
			{
			case PlayState.Free:
				
			case PlayState.PlayBack:
                int ind;
				if(randomMode)
				{
					ind = CustomizeFireworksMenu.chosenOnes[UnityEngine.Random.Range(0,  CustomizeFireworksMenu.chosenOnes.Count)];
				}
				else
				{
					ind = fireworkIndex;
				}
				
				CreateFirework(ind, clickPos);
				break;
			case PlayState.Record:
					if(randomMode)
					{
						ind = CustomizeFireworksMenu.chosenOnes[UnityEngine.Random.Range(0,  CustomizeFireworksMenu.chosenOnes.Count)];
					}
					else
					{
						ind = fireworkIndex;
					}
					
					CreateFirework(ind, clickPos);
				
					// record firework for show
					FireworkShow.Firework f = new FireworkShow.Firework();
				
					f.index = ind;
					f.position = clickPos;
					// Times count from recordTime, and Update compares them with the time elapsed
					// since playbackTime, so a show replays with its recorded spacing.
					f.time = Time.time - recordTime;
                    if (this.mainContent.activeSelf)
                    {
                        show.FireworkArray.Add(f);
                    }
                    else
                    {
                        cityShow.FireworkArray.Add(f);
                    }
					break;
			}
			
			
		}
		
		/// <summary>
		/// Spawns a random draggable emitter at the touch and names it with the pointer id, which
		/// links this pointer's later drag and release events to it.
		/// </summary>
		public void FireworkPadDragBegan(UnityEngine.EventSystems.BaseEventData eventData, bool isHighPressure)
		{
			UnityEngine.EventSystems.PointerEventData pointerEvent = eventData as UnityEngine.EventSystems.PointerEventData;
			float camDistance = camZoomMode == CameraZoomMode.Big || !this.mainContent.activeSelf ? 50 : 100;
			
			Vector3 clickPos = Camera.main.ScreenToWorldPoint(new Vector3(pointerEvent.position.x, pointerEvent.position.y, camDistance));
			
			ParticleSystem ps = Instantiate(fireworkDraggablePrefabs[UnityEngine.Random.Range(0, fireworkDraggablePrefabs.Length)], clickPos, Quaternion.identity) as ParticleSystem;
			ps.gameObject.name = pointerEvent.pointerId.ToString();
			ps.transform.position = clickPos;
			painterEmitters.Add(ps);
		}
		
		/// <summary>
		/// Moves the emitter whose name matches this pointer id to the new world point; if none
		/// matches, nothing moves.
		/// </summary>
		public void FireworkPadDrag(UnityEngine.EventSystems.BaseEventData eventData, bool isHighPressure)
		{
			UnityEngine.EventSystems.PointerEventData pointerEvent = eventData as UnityEngine.EventSystems.PointerEventData;
			float camDistance = camZoomMode == CameraZoomMode.Big || !this.mainContent.activeSelf ? 50 : 100;
			
			Vector3 clickPos = Camera.main.ScreenToWorldPoint(new Vector3(pointerEvent.position.x, pointerEvent.position.y, camDistance));
			
			for(int i = 0; i < painterEmitters.Count; i++)
			{
				if(painterEmitters[i].gameObject.name == pointerEvent.pointerId.ToString())
				{
					painterEmitters[i].transform.position = clickPos;
					break;
				}
			}
		}
		
		/// <summary>
		/// Detaches this pointer's emitter: it leaves the list at once, so a reused pointer id will
		/// not find it, while its object lingers 5 s before being destroyed. A drag also ends in a
		/// firework at the release point, handled like a tap.
		/// </summary>
		public void FireworkPadRelease(UnityEngine.EventSystems.BaseEventData eventData, bool didDrag)
		{
			UnityEngine.EventSystems.PointerEventData pointerEvent = eventData as UnityEngine.EventSystems.PointerEventData;
			for(int i = 0; i < painterEmitters.Count; i++)
			{
				if(painterEmitters[i].gameObject.name == pointerEvent.pointerId.ToString())
				{
					Destroy(painterEmitters[i].gameObject, 5f);
					painterEmitters.RemoveAt(i);
					break;
				}
			}
			
			if(didDrag)
			{
				float camDistance = camZoomMode == CameraZoomMode.Big ? 50 : 100;
				
                if (!this.mainContent.activeSelf)
                {
                    camDistance = 50;
                }

				Vector3 clickPos = Camera.main.ScreenToWorldPoint(new Vector3(pointerEvent.position.x, pointerEvent.position.y, camDistance));
				
				switch (playState)
				{
				case PlayState.Free:
					
				case PlayState.PlayBack:
                    int ind;
					if(randomMode)
					{
						ind = CustomizeFireworksMenu.chosenOnes[UnityEngine.Random.Range(0,  CustomizeFireworksMenu.chosenOnes.Count)];
					}
					else
					{
						ind = fireworkIndex;
					}
					
					CreateFirework(ind, clickPos);
					break;
				case PlayState.Record:
						if(randomMode)
						{
							ind = CustomizeFireworksMenu.chosenOnes[UnityEngine.Random.Range(0,  CustomizeFireworksMenu.chosenOnes.Count)];
						}
						else
						{
							ind = fireworkIndex;
						}
						
						CreateFirework(ind, clickPos);
					
						// record firework for show
						FireworkShow.Firework f = new FireworkShow.Firework();
					
						f.index = ind;
						f.position = clickPos;
						f.time = Time.time - recordTime;
						if (this.mainContent.activeSelf)
                        {
                            show.FireworkArray.Add(f);
                        }
                        else
                        {
                            cityShow.FireworkArray.Add(f);
                        }
						break;
				}
			}
		}
		
		public void FireworkPadPressedFirm(Touch touch)
		{
		}
		
        
		/// <summary>
		/// Locks every autorotation direction while the screen recorder runs, keeping the captured
		/// orientation fixed; StopScreenCapture unlocks all four.
		/// </summary>
		private void StartScreenCapture()
		{
			Everyplay.StartRecording();
			
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
		}
		
		private void StopScreenCapture()
		{
			Everyplay.StopRecording();
			
			Screen.autorotateToPortrait = true;
			Screen.autorotateToPortraitUpsideDown = true;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
		}

		/// <summary>
		/// Stores the current zoom in the show being recorded so PlayButton can restore it, then
		/// swaps the main HUD for the recording HUD and starts screen capture.
		/// </summary>
		public override void RecordButton()
		{
			base.RecordButton();

            if (this.mainContent.activeSelf)
            {
                show.ZoomMode = camZoomMode;
            }
            else
            {
                cityShow.ZoomMode = camZoomMode;
            }
            recordingHUD.SetActive(true);
			mainHUD.SetActive(false);
			StartScreenCapture();
		}

		#region VR Camera Stuff
		/// <summary>
		/// If true, disable portrait screen rotations. If false, enable them.
		/// </summary>
		/// <param name="vrEnabled">If set to <c>true</c>, portrait autorotation is disabled.</param>
		public void SetAutorotationForVR(bool vrEnabled)
		{
			Screen.autorotateToPortrait = !vrEnabled;
			Screen.autorotateToPortraitUpsideDown = !vrEnabled;
		}
		#endregion
		
		public override void PlayButton()
		{
			base.PlayButton();
			// Restores the zoom of the show that plays: the city one while the city content is active.
			SetCamZoomMode(this.mainContent.activeSelf ? show.ZoomMode : cityShow.ZoomMode);
		}



		
		/// <summary>
		/// Attaches the screen recording's video file to an email composer when the file exists;
		/// otherwise it only logs.
		/// </summary>
		public void ShareRecordingButton()
		{
			string videoPath = EveryplayExtras.GetVideoPath();

			if(File.Exists(videoPath))
			{
				Prime31.EtceteraAndroid.showEmailComposer(string.Empty, string.Empty, string.Empty, true, videoPath);
			}
			else
			{
				Debug.Log("Unable to find Everyplay MP4 file.");
			}

		}
		
		/// <summary>
		/// The switch reads playState before base.StopButton runs. Ending a recording restores the
		/// main HUD, shows the record popup, sets the active show's Duration to the time since
		/// recordTime and saves its XML to Prefs.Show or Prefs.CityShow.
		/// </summary>
		public override void StopButton()
		{
			switch(playState)
			{
			case PlayState.Free:
				break;
			case PlayState.PlayBack:
				break;
			case PlayState.Record:
				recordingHUD.SetActive(false);
				mainHUD.SetActive(true);
                recordPopup.SetActive(true);

                if (this.mainContent.activeSelf)
                {
                    show.Duration = Time.time - recordTime;
                    Prefs.Show = show.SerializeToXml();
                }
                else
                {
                    cityShow.Duration = Time.time - recordTime;
                    Prefs.CityShow = cityShow.SerializeToXml();
                }
                
				StopScreenCapture();
				break;
			}

			base.StopButton();
		}
		
		
		/// <summary>
		/// Shows an ad only when one is ready; otherwise logs an error.
		/// </summary>
		public void ShowAdButton()
		{
			if (Advertisement.IsReady())
			{
				Advertisement.Show();
			}
			else
			{
				Debug.LogError("Unable to show ad because there is not an ad ready yet. Try again later.");
			}
		}
		
		
		/// <summary>
		/// Acts only in main content. The sender picks the background: a button under a grandparent
		/// named "Backgrounds Custom" loads the file named after it from persistentDataPath,
		/// "Button Live" uses the back-facing camera, and any other name is parsed after "Button ",
		/// so "Button 3" gives sample 3. The choice is saved to Prefs, and VRCamPivot is enabled
		/// only for the live camera.
		/// </summary>
		public void SetBackgroundButton(GameObject sender)
		{
            if (!this.mainContent.activeSelf)
            {
                return;
            }

            if(sender.transform.parent.parent.name == "Backgrounds Custom")
			{
				Prefs.BackgroundState = BackgroundState.Custom;
				byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + sender.name);
				Texture2D customBackground = Texture2DCreator.FromBytes(bytes);
				backgroundPlane.SetTexture(customBackground);
				if(webTex != null) webTex.Stop();

                Camera.main.GetComponent<VRCamPivot>().enabled = false;
			}
			else if(sender.name == "Button Live")
			{
                int webCamIndex = FindBackFacingWebCamIndex();
				Prefs.BackgroundState = BackgroundState.WebCam;
				Prefs.WebCamIndex = webCamIndex;
                
                SetBackgroundToWebCam(webCamIndex);
                Camera.main.GetComponent<VRCamPivot>().enabled = true;
			}
			else
			{
				int index = Convert.ToInt32(sender.name.Substring("Button ".Length));
				
				Prefs.BackgroundState = BackgroundState.Sample;
				Prefs.BackgroundSampleIndex = index;

				SetBackgroundToSample(index);
                Camera.main.GetComponent<VRCamPivot>().enabled = false;
            }
		}
		
		/// <summary>
		/// Toggles between Big and Small only while playState is Free, saving the new mode to
		/// Prefs.
		/// </summary>
		public void CamZoomButton()
		{
			if (playState == PlayState.PlayBack || playState == PlayState.Record)
			{return;}

			if (camZoomMode == CameraZoomMode.Big)
			{
                var newMode = CameraZoomMode.Small;
				Prefs.ZoomMode = newMode;
				SetCamZoomMode(newMode);
			}
			else if (camZoomMode == CameraZoomMode.Small)
			{
                var newMode = CameraZoomMode.Big;
				Prefs.ZoomMode = newMode;
				SetCamZoomMode(newMode);
			}
		}
        
        /// <summary>
        /// Returns the index of the first front-facing camera, or 0 when there is none or no camera
        /// at all.
        /// </summary>
        private int FindFrontFacingWebCamIndex()
        {
            for (int i = 0; i < WebCamTexture.devices.Length; i++)
		    {
                if (WebCamTexture.devices[i].isFrontFacing)
                {
                    return i;
                }
            }
            return 0;
		}

        /// <summary>
        /// Returns the index of the first camera that is not front-facing, or 0 when there is none
        /// or no camera at all.
        /// </summary>
        private int FindBackFacingWebCamIndex()
        {
            for (int i = 0; i < WebCamTexture.devices.Length; i++)
            {
                if (!WebCamTexture.devices[i].isFrontFacing)
                {
                    return i;
                }
            }
            return 0;
        }
        
		private void UpdateZoomButtonText()
		{
			if(camZoomMode == CameraZoomMode.Big)
			{
				zoomText.text = "Big";
			}
			else
			{
				zoomText.text = "Small";
			}
		}
		
		private void SetCamZoomMode(CameraZoomMode newMode)
        {
            camZoomMode = newMode;
            UpdateZoomButtonText();
		}

		private void SetBackgroundToWebCam(int index)
		{
			// Made once; later calls reuse the first camera even if index differs. A device with no
			// camera keeps its background.
			if(WebCamTexture.devices.Length == 0) return;
			if(webTex == null)
			{
				// The index is clamped to the last device.
				webTex = new WebCamTexture(WebCamTexture.devices[Mathf.Min(index, WebCamTexture.devices.Length -1)].name);
				// 1920x1080 is only requested; the device may deliver another size.
				webTex.requestedWidth = 1920; webTex.requestedHeight = 1080;
			}
			// Playing on every call restarts a feed that an earlier background change stopped.
			webTex.Play();
			
			backgroundPlane.SetTexture(webTex);
		}
		
		/// <summary>
		/// Stops a playing camera feed once a sample image replaces it.
		/// </summary>
		private void SetBackgroundToSample(int index)
		{
			backgroundPlane.SetTexture(backgroundTextures2[index].image, backgroundTextures2[index].alignment);

			if(webTex != null && webTex.isPlaying)
			{
				webTex.Stop();
			}
		}
		
		/// <summary>
		/// Reapplies the cached customImage to the plane's material only when it exists and
		/// forceReload is false.
		/// </summary>
		private void SetBackgroundToCustomImage( bool forceReload )
		{
			if (!forceReload && customImage != null)
			{
				backgroundPlane.GetComponent<Renderer>().material.mainTexture = customImage;
			}
		}
		
		
		/// <summary>
		/// Standard fireworks spawn at the point with a random rotation. Streamer fireworks launch
		/// from below at the point's x, from (x, -20, 0) in Big zoom or (x, -40, 50) in Small, with
		/// the point's y as targetElevation; a tap at y = 12 in Small zoom launches from (x, -40,
		/// 50) toward 12. Other behaviours create nothing.
		/// </summary>
		private void CreateFirework(int index, Vector3 position)
		{
			GameObject firework = null;
			if(fireworkDatabase.fireworks[index].Behaviour == FireworkDatabase.FireworkBehaviour.Standard)
            {
                firework = Instantiate(
                    fireworkDatabase.fireworks[index].Prefab,
                    position,
                    UnityEngine.Random.rotation
                ) as GameObject;
            }
            else if (fireworkDatabase.fireworks[index].Behaviour == FireworkDatabase.FireworkBehaviour.Streamer)
            {
                if (camZoomMode == CameraZoomMode.Big)
                    firework = Instantiate(fireworkDatabase.fireworks[index].Prefab, new Vector3(position.x, -20, 0), Quaternion.identity) as GameObject;
                else
                    firework = Instantiate(fireworkDatabase.fireworks[index].Prefab, new Vector3(position.x, -40, 50), Quaternion.identity) as GameObject;
                firework.GetComponent<global::Streamer>().targetElevation = position.y;
            }
		}
	}
}
