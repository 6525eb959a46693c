using MusicalFireworks;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>The City scene, as loading it makes it.</summary>
    public static class CityScene
    {
        public static void BuildCity()
        {
            GameObject pivot = Obj("Camera Pivot", null);
            GameObject camera = Obj("Main Camera", pivot, typeof(Camera));
            camera.tag = "MainCamera";
            camera.transform.localPosition = new Vector3(0, 40, -120);
            GameObject controller = Obj("Scene Controller", null, typeof(AudioSource), typeof(CitySceneController));
            FireworkDatabase database = ActionScene.Database(null);
            database.fireworks = System.Array.FindAll(database.fireworks, f => f.Behaviour == FireworkDatabase.FireworkBehaviour.Standard);
            GameObject content = Obj("City", null);
            Obj("Firework TouchPad", null);
            GameObject hud = Obj("City HUD", null);
            Button("Record", hud, controller, "RecordButton");
            GameObject stop = Button("Stop", hud, controller, "StopButton");
            GameObject play = Button("Play", hud, controller, "PlayButton");
            Button("Back", hud, controller, "BackButton");
            UIAction random = Button("Random", hud, controller, "SetSelectedFireworkIndex").GetComponent<UIAction>();
            random.hasArgument = true;
            random.argument = -1;
            GameObject select = Obj("Fireworks", hud);
            for (int i = 0; i < database.fireworks.Length; i++)
                Button("Button " + i, select, controller, "FirworkSelectButton", true);

            var city = controller.GetComponent<CitySceneController>();
            Set(city, "mainContent", content);
            Set(city, "stopButton", stop);
            Set(city, "playButton", play);
            AudioClip[] clips = ActionScene.Clips();
            controller.GetComponent<AudioSource>().clip = clips[0];
            Set(city, "music", controller.GetComponent<AudioSource>());
            Set(city, "musicClips", clips);
            Set(city, "fireworkDatabase", database);
            Set(city, "camPivot", pivot.transform);
            Set(city, "actionSceneLoader", SceneLoader("Action Scene Loader", "Action"));
        }
    }
}
