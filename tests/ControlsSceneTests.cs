/*
 * Tests the utility components of the Controls scene: the aspect lock letterboxing the interface
 * camera, per-camera render settings put in place for one render and then restored, the snapshot
 * key writing PNG files, the scene transition, scene-controller options, timed destruction and the
 * cleared event mask. Screenshot tests use the "ZTest" prefix so that Shots finds only their files
 * on the desktop. Each such test deletes those files in its finally block.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZenviNo;

namespace Tests
{
    public class ControlsSceneTests : ControlsWorld
    {
        private static string Desk => Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        /// <summary>
        /// Gives an empty array when the desktop folder does not exist, because Directory.GetFiles
        /// would throw on a missing folder.
        /// </summary>
        private static string[] Shots() => Directory.Exists(Desk) ? Directory.GetFiles(Desk, "ZTest *.png") : new string[0];
        /// <summary>
        /// Flattens a rect to x, y, width and height, so Assert.Equal can compare the whole rect as
        /// one array.
        /// </summary>
        private static float[] Px(Rect r) => new[] { r.x, r.y, r.width, r.height };

        [Fact]
        public void Z7_AspectLockLetterboxesItsCameraCentred()
        {
            Controls();
            // The camera keeps a 3:4 width to height. On a 1280x720 screen it is 720 high and 540
            // wide, and (1280 - 540) / 2 = 370 centres it.
            Assert.Equal(new[] { 370f, 0, 540, 720 }, Px(Get<Camera>("Interface Camera").pixelRect));
        }

        [Fact]
        public void AspectLockLetterboxesAgainWhenTheScreenChanges()
        {
            Controls();
            // Resolution is global state, so the finally block puts back 1280x720 for the tests
            // that follow.
            try
            {
                Screen.SetResolution(720, 1280, false);
                Frames(1);
                // On a 720x1280 portrait screen the full width of 720 gives a height of 960 at
                // 3:4, and (1280 - 960) / 2 = 160.
                Assert.Equal(new[] { 0f, 160, 720, 960 }, Px(Get<Camera>("Interface Camera").pixelRect));
            }
            finally { Screen.SetResolution(1280, 720, false); }
        }

        [Fact]
        public void Z8_CameraRendersWithItsOwnSettingsThenTheScenesAreBack()
        {
            Controls();
            Set(Get<CustomRenderSettings>("Interface Camera"), "ambientLight", new Color(1, 0, 0));
            Probe p = Find("Interface Camera").AddComponent<Probe>();
            string scene = Probe.Now();
            Frames(1);
            // Probe took p.Seen in OnPreRender, so it shows the settings in force while this
            // camera rendered, including the red ambient light.
            Assert.Equal($"True|Linear|{Color.blue}|0.1|10|50|{new Color(1, 0, 0)}|0.2|0.2", p.Seen);
            Assert.Equal(scene, Probe.Now());
            // Every value the camera used differs from the scene's value. This makes the equality
            // above prove that each setting was put back, not just left untouched.
            Assert.All(p.Seen.Split('|').Zip(scene.Split('|')), x => Assert.NotEqual(x.First, x.Second));
        }

        [Fact]
        public void DisabledCustomRenderSettingsChangeNothing()
        {
            Controls();
            Probe p = Find("Interface Camera").AddComponent<Probe>();
            Get<CustomRenderSettings>("Interface Camera").enabled = false;
            string scene = Probe.Now();
            Frames(1);
            // Both the snapshot taken during the render and the one taken after it must equal the
            // scene's settings.
            Assert.Equal((scene, scene), (p.Seen, Probe.Now()));
        }

        [Fact]
        public void Z9_SnapshotKeySavesAPngSuperSizeTimesTheScreen()
        {
            Controls();
            var media = Get<MediaCamera>("Interface Camera");
            Set(media, "filename", "ZTest");
            Set(media, "superSize", 2);
            try
            {
                Run("key Space");
                string file = Assert.Single(Shots());
                // The name is the prefix, a space, the time as two-digit hour, minute and second
                // plus three-digit milliseconds, then -00000.
                Assert.Matches(@"/ZTest \d{2}-\d{2}-\d{2}-\d{3}-00000\.png$", file);
                byte[] png = File.ReadAllBytes(file);
                // In a PNG, the IHDR width is the big-endian 4 bytes at offset 16 and the height
                // the 4 bytes at offset 20. Their low two bytes are enough for 2560x1440, which is
                // 1280x720 times superSize 2.
                Assert.Equal((2560, 1440), ((png[18] << 8) | png[19], (png[22] << 8) | png[23]));
                Assert.True(Field<bool>(media, "drawGUI"));
                Assert.True(Get<AudioSource>("Interface Camera").isPlaying);
            }
            finally { foreach (string f in Shots()) File.Delete(f); }
        }

        [Fact]
        public void MediaCameraNeverOverwritesAFile()
        {
            Controls();
            var media = Get<MediaCamera>("Interface Camera");
            Set(media, "filename", "ZTest");
            DateTime now = DateTime.Now;
            try
            {
                // Fills every millisecond name over the next three seconds. Whenever the key is
                // pressed within that window, its file name is already taken.
                for (int i = 0; i < 3000; i++)
                {
                    DateTime t = now.AddMilliseconds(i);
                    File.WriteAllText($"{Desk}/ZTest {t:HH-mm-ss-fff}-00000.png", "x");
                }
                Run("key Space");
                // The test expects no shot to be taken, so id stays at 0 or below and drawGUI
                // stays false.
                Assert.False(Field<int>(media, "id") > 0 || Field<bool>(media, "drawGUI"));
                // Each file written above holds one byte ("x"), so all 3000 still having that
                // length shows none was overwritten.
                Assert.Equal(3000, Shots().Count(f => new FileInfo(f).Length == 1));
            }
            finally { foreach (string f in Shots()) File.Delete(f); }
        }

        [Fact]
        public void Z10_SceneTransitionCoversLoadsUncoversAndGoes()
        {
            StartGame();
            var t = new GameObject("Transition", typeof(SceneTransition)).GetComponent<SceneTransition>();
            Set(t, "sceneToLoad", "Controls");
            Set(t, "duration", 1f);
            Frames(20);
            // After 20 frames the cover is still partly drawn and the old Action scene is still
            // loaded.
            Assert.InRange(Field<float>(t, "guiAmount"), 0.5f, 0.99f);
            Assert.Equal("Action", Application.loadedLevelName);
            Frames(16);
            Assert.Equal("Controls", Application.loadedLevelName);
            // Unity's bool conversion of an Object is true only while it is not destroyed, so the
            // transition has survived the scene load.
            Assert.True(t && Field<float>(t, "guiAmount") < 1);
            Frames(40);
            // By this point the transition has destroyed itself.
            Assert.False(t);
        }

        [Fact]
        public void Z11_SceneControllerGetsTheOptionsSetBeforeTheLoad()
        {
            Controls();
            Assert.Contains(Logs, l => l.StartsWith("Log: Controls scene set up with options: loaded by the example, "));
        }

        [Fact]
        public void SceneControllerOptionsGivenOnce_ASecondControllerIsRefused()
        {
            Controls();
            Application.LoadLevel("Controls");
            Frames(1);
            // A direct reload gets no options, so the options set before the first load are used
            // only once.
            Assert.Equal("Log: Controls scene set up with options: none", Logs[^1]);
            new GameObject("Second", typeof(Example.ExampleSceneController));
            Assert.Equal("Error: No more than one Scene Controller allowed at a time.", Logs[^1]);
            // Two loads give two setup logs, and the refused second controller adds none.
            Assert.Equal(2, Logs.Count(l => l.Contains("set up")));
        }

        [Fact]
        public void Z12_TimedObjectDestructorGoesAfterItsLifeLeavingItsChild()
        {
            Controls();
            Frames(170);
            Assert.NotNull(Find("Temporary"));
            Frames(15);
            // Temporary is gone between frame 170 and frame 185.
            Assert.Null(Find("Temporary"));
            // Survivor is not destroyed with it and is left with no parent.
            Assert.Null(Find("Survivor").transform.parent);
        }

        [Fact]
        public void TimedObjectDestructorTakesItsChildrenUnlessAsked()
        {
            var go = new GameObject("Temporary", typeof(TimedObjectDestructor));
            Example.Build.Obj("Child", go);
            Frames(200);
            Assert.Null(Find("Temporary"));
            // Without the setting that keeps them, children are destroyed along with their parent.
            Assert.Null(Find("Child"));
        }

        [Fact]
        public void Z13_ClearMouseEventMaskSilencesItsCamera()
        {
            Controls();
            // An event mask of 0 means the camera sends mouse events to no layer.
            Assert.Equal(0, Get<Camera>("Interface Camera").eventMask);
        }
    }
}
