using System;
using System.Collections.Generic;
using System.IO;
using MusicalFireworks;
using PeltaVel;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>The Preload and Action scenes, as loading them makes them.</summary>
    public static class ActionScene
    {
        public static void BuildPreload()
        {
            Obj("Preload", null, typeof(PreloadSceneController));
        }

        /// <summary>The scene's fireworks: Standard ones (one an image firework) and a Streamer.</summary>
        public static FireworkDatabase Database(GameObject parent)
        {
            GameObject peony = Prefab("Firework Peony", typeof(ParticleSystem), typeof(FireworkScatterEffect), typeof(ZenviNo.TimedObjectDestructor));
            GameObject willow = Prefab("Firework Willow", typeof(ParticleSystem), typeof(FireworkScatterEffect), typeof(ZenviNo.TimedObjectDestructor));
            GameObject image = Prefab("Firework Image", typeof(ParticleSystem), typeof(FireworkScatterEffect), typeof(ParticleTexture), typeof(ZenviNo.TimedObjectDestructor));
            image.GetComponent<ParticleSystem>().enableEmission = false;
            Set(image.GetComponent<ParticleTexture>(), "source", Texture("Firework Image Art", 8, 8));
            GameObject streamer = Prefab("Firework Streamer", typeof(ParticleSystem), typeof(Streamer));
            streamer.GetComponent<Streamer>().burstPrefab = peony;
            var database = Obj("Firework Database", parent, typeof(FireworkDatabase)).GetComponent<FireworkDatabase>();
            var list = new List<FireworkDatabase.Firework>();
            foreach (GameObject prefab in new[] { peony, willow, image, streamer })
                list.Add(new FireworkDatabase.Firework
                {
                    Icon = Sprite.Create(Texture("Icon " + list.Count, 4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)),
                    Prefab = prefab,
                    Behaviour = prefab == streamer ? FireworkDatabase.FireworkBehaviour.Streamer : FireworkDatabase.FireworkBehaviour.Standard
                });
            database.fireworks = list.ToArray();
            return database;
        }

        public static AudioClip[] Clips()
        {
            var clips = new AudioClip[6];
            for (int i = 0; i < clips.Length; i++) clips[i] = Clip("Music " + (i + 1));
            return clips;
        }

        public static void BuildAction(bool streamerGame)
        {
            GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(VRCamPivot), typeof(ZenviNo.InterfaceCamera));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -50);
            // The game's streamers start at y -20 (z 0) and -40 (z 50): below the screen only for a view under 43 degrees.
            camera.GetComponent<Camera>().fieldOfView = 40;
            camera.GetComponent<VRCamPivot>().enabled = false;
            Obj("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem));
            Obj("Screen Manager", null, typeof(ScreenManager));
            GameObject controller = Obj("Scene Controller", null, typeof(AudioSource), typeof(ActionSceneController));
            var action = controller.GetComponent<ActionSceneController>();
            FireworkDatabase database = Database(null);

            GameObject content = Obj("Main Content", null);
            GameObject plane = Obj("Background Plane", content, typeof(MeshRenderer), typeof(BackgroundPlane));
            plane.transform.localPosition = new Vector3(0, 0, 500);
            Obj("Firework TouchPad", null);

            GameObject hud = Obj("Main HUD", null);
            Button("Record Toolbar", hud, controller, "RecordToolbarBttn_Clicked");
            Button("Random", hud, controller, "RandomToggle");
            GameObject zoom = Button("Zoom", hud, controller, "CamZoomButton");
            Text zoomText = Obj("Zoom Text", zoom, typeof(Text)).GetComponent<Text>();
            GameObject share = Button("Share", hud, controller, "ShareRecordingButton");
            Button("Ad", hud, controller, "ShowAdButton");
            Button("Custom Music", hud, controller, "CustomMusicButton");
            Button("City", hud, controller, "PlayCityButton");
            GameObject volume = Button("Volume", hud, controller, "MusicSlider");
            volume.AddComponent<Slider>().value = 1f;
            Button("Streamer", hud, controller, "StreamerButtonDown").GetComponent<UIAction>().releaseMessage = "StreamerButtonUp";
            for (int i = 1; i <= 6; i++)
                Control<ZenviNo.Button>("Sample " + i, camera, new Vector3(2 * i - 7, -3, 10), Vector2.one, controller, "MusicSampleButton");

            GameObject chosen = Obj("Chosen Ones", hud, typeof(CanvasGroup), typeof(ChosenOnesMenu));
            chosen.GetComponent<ChosenOnesMenu>().fireworkDatabase = database;
            chosen.GetComponent<ChosenOnesMenu>().sceneController = action;
            for (int i = 0; i < database.fireworks.Length; i++)
            {
                GameObject button = Button("Button " + i, chosen, controller, "FirworkSelectButton", true);
                button.AddComponent<Image>();
                Obj("Image", button, typeof(Image));
            }

            GameObject backgrounds = Obj("Backgrounds", hud);
            GameObject samples = Obj("Backgrounds Samples", backgrounds);
            var textures = new ActionSceneController.BackgroundTexture[12];
            for (int i = 0; i < textures.Length; i++)
            {
                textures[i] = new ActionSceneController.BackgroundTexture
                {
                    image = i % 2 == 0 ? Texture("Sample " + i, 32, 18) : Texture("Sample " + i, 18, 32),
                    alignment = (BackgroundPlane.Alignment)(i % 5)
                };
                Button("Button " + i, samples, controller, "SetBackgroundButton", true);
            }
            Button("Button Live", samples, controller, "SetBackgroundButton", true);
            GameObject grid = Obj("Custom Grid", Obj("Backgrounds Custom", backgrounds));
            foreach (string file in Directory.GetFiles(Application.persistentDataPath))
                if (file.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || file.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase))
                    Button(Path.GetFileName(file), grid, controller, "SetBackgroundButton", true);

            GameObject recordingHUD = Obj("Recording HUD", null);
            recordingHUD.SetActive(false);
            GameObject panel = Obj("Record Panel", null);
            GameObject record = Button("Record", panel, controller, "RecordButton");
            GameObject stop = Button("Stop", panel, controller, "StopButton");
            GameObject play = Button("Play", panel, controller, "PlayButton");
            panel.SetActive(false);
            GameObject popup = Obj("Record Popup", null);
            popup.SetActive(false);
            GameObject store = Obj("Store Popup", null, typeof(Animator));
            store.SetActive(false);
            GameObject capture = Obj("Screen Capture HUD", null);

            GameObject streamerButtons = Obj("Streamer Buttons", null);
            Button("Button", streamerButtons, controller, "OnStreamerButton_Tapped", true);
            streamerButtons.SetActive(false);
            var emitters = new ParticleSystem[2];
            for (int i = 0; i < emitters.Length; i++)
            {
                emitters[i] = Obj("Streamer Emitter " + i, null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
                emitters[i].enableEmission = false;
            }
            GameObject streamerPrefab = Prefab("Streamer", typeof(ParticleSystem), typeof(Streamer));
            var draggables = new[] { Prefab("Draggable Emitter 0", typeof(ParticleSystem)).GetComponent<ParticleSystem>(), Prefab("Draggable Emitter 1", typeof(ParticleSystem)).GetComponent<ParticleSystem>() };

            var music = controller.GetComponent<AudioSource>();
            music.loop = true;
            var fields = new Dictionary<string, object>
            {
                { "mainContent", content }, { "stopButton", stop }, { "playButton", play }, { "music", music },
                { "musicSlider", volume.GetComponent<Slider>() }, { "musicClips", Clips() }, { "fireworkDatabase", database },
                { "shareButton", share }, { "chosenOnes", chosen }, { "recordingHUD", recordingHUD }, { "mainHUD", hud },
                { "screenCaptureHUD", capture }, { "recordShowController", panel }, { "storePopup", store.GetComponent<Animator>() },
                { "customBackgroundsGrid", grid }, { "backgroundPlane", plane.GetComponent<BackgroundPlane>() },
                { "backgroundTextures2", textures }, { "citySceneLoader", SceneLoader("City Scene Loader", "City") },
                { "recordPopup", popup }, { "zoomButton", zoom }, { "zoomText", zoomText },
                { "zoomInButtonMaterial", new Material(Shader.Find("Unlit/Zoom In")) }, { "zoomOutButtonMaterial", new Material(Shader.Find("Unlit/Zoom Out")) },
                { "streamers", emitters }, { "fireworkDraggablePrefabs", draggables }, { "disableBlurDevices", new List<UnityEngine.iOS.DeviceGeneration>() },
                { "streamerPrefab", streamerPrefab }, { "streamerButtonsParent", streamerButtons.transform }, { "streamerGame", streamerGame }
            };
            foreach (var field in fields) Set(action, field.Key, field.Value);
        }
    }
}
