using UnityEngine;
using ZenviNo;
using static Example.Build;

namespace Example
{
    /// <summary>The controls library's example scene.</summary>
    public static class ControlsScene
    {
        public static void BuildControls()
        {
            // The desktop folder, where MediaCamera saves; .NET names it only once it exists.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "Desktop"));
            GameObject camera = Obj("Interface Camera", null, typeof(InterfaceCamera), typeof(AspectLock), typeof(CustomRenderSettings),
                typeof(ClearMouseEventMask), typeof(MediaCamera), typeof(AudioSource));
            Set(camera.GetComponent<AspectLock>(), "aspectWidth", 3);
            Set(camera.GetComponent<AspectLock>(), "aspectHeight", 4);
            Set(camera.GetComponent<CustomRenderSettings>(), "fog", true);
            Set(camera.GetComponent<MediaCamera>(), "flash", true);
            camera.GetComponent<AudioSource>().clip = Clip("Shutter");
            Obj("Interaction Camera Manager", null, typeof(InteractionCameraManager));
            GameObject controller = Obj("Scene Controller", null, typeof(ExampleSceneController));

            DragBox panel = Control<DragBox>("Panel", null, new Vector3(0, 0, 10), new Vector2(4, 4), null, null);
            foreach (var field in new[] { "y", "constrain", "scrollable", "allowDrifting" }) Set(panel, field, true);
            Set(panel, "yMin", -2f);
            Set(panel, "yMax", 2f);
            Control<Button>("OK", panel.gameObject, new Vector3(0, 1, -0.5f), new Vector2(2, 1), controller, "OnButton");
            Control<Dummy>("Blocker", panel.gameObject, new Vector3(0, -1, -0.5f), new Vector2(2, 1), null, null);

            GameObject track = Obj("Slider Track", null);
            track.transform.position = new Vector3(0, -3, 10);
            SliderThumb thumb = Control<SliderThumb>("Thumb", track, Vector3.zero, new Vector2(0.5f, 0.5f), controller, "OnSlider");
            Set(thumb, "emptyPosition", new Vector3(-2, 0, 0));
            Set(thumb, "fullPosition", new Vector3(2, 0, 0));
            Set(thumb, "autoInitialize", true);
            Set(thumb, "defaultSliderValue", 0.25f);

            Anchor anchor = Obj("Corner Anchor", null, typeof(Anchor)).GetComponent<Anchor>();
            Set(anchor, "cam", camera.GetComponent<Camera>());
            Set(anchor, "horizontal", 1f);
            Set(anchor, "vertical", 1f);
            Set(anchor, "depth", 10f);

            GameObject temporary = Obj("Temporary", null, typeof(TimedObjectDestructor));
            Set(temporary.GetComponent<TimedObjectDestructor>(), "detachChildren", true);
            Obj("Survivor", temporary);
        }
    }
}
