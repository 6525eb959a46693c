/*
 * Tests the MusicalFireworks action scene through scripted input and direct calls: start-up
 * settings, launching fireworks by tap or drag, choosing fireworks, backgrounds, zoom, music,
 * sharing, ads and stored preferences. Game holds the shared helpers. Ctrl finds the scene's
 * ActionSceneController, and At turns a pixel and a depth into a world point through the main
 * camera. Near checks that two positions lie within 0.01, and Show serializes a FireworkShow to
 * XML so a test can store it as the saved show before start-up. Panel marks Product as purchased
 * and then presses the Record Toolbar.
 */
using System.IO;
using System.Linq;
using MusicalFireworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using O = UnityEngine.Object;

namespace Tests;

public abstract class Game : World
{
    protected static ActionSceneController Ctrl => O.FindObjectOfType<ActionSceneController>();
    protected static Vector3 At(float x, float y, float d) => Camera.main.ScreenToWorldPoint(new Vector3(x, y, d));
    protected static void Near(Vector3 a, Vector3 b) => Assert.True((a - b).magnitude < 0.01f, a + " != " + b);
    protected static GameObject One(string prefix) => Assert.Single(Named(prefix));
    protected static Texture Bg => Get<MeshRenderer>("Background Plane").material.mainTexture;
    protected static string Zoom => Get<Text>("Zoom Text").text;
    protected static void Panel() { Stores.IAPInventoryManager.SetPurchased(Product, true); Run("press \"Record Toolbar\""); }

    /// <summary>
    /// Each tuple places firework index at (x, 1, 2), launched at the given time.
    /// </summary>
    protected static string Show(float duration, params (int index, float x, float time)[] fs) => new FireworkShow
    {
        Duration = duration, ZoomMode = CameraZoomMode.Small,
        FireworkArray = fs.Select(f => new FireworkShow.Firework { index = f.index, position = new Vector3(f.x, 1, 2), time = f.time }).ToList()
    }.SerializeToXml();
}

public class GameActionTests : Game
{
    [Fact]
    public void G1_StartLoadsActionWithTheSavedZoomAndShows()
    {
        // The frame rate and blur flag are set to other values first, so the later checks show
        // that start-up sets them.
        Application.targetFrameRate = -1;
        PeltaVel.UIBlurPanel.Disabled = false;
        Prefs.ZoomMode = CameraZoomMode.Small;
        // A saved show with one firework. It must load into show, while cityShow stays empty.
        Prefs.Show = Show(3, (1, 0, 0.5f));
        StartGame();
        Assert.Equal((60, "Action", 33), (Application.targetFrameRate, Application.loadedLevelName, UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold));
        var music = Get<AudioSource>("Scene Controller");
        Assert.True(music.isPlaying && music.clip.name == "Music 1" && PeltaVel.UIBlurPanel.Disabled);
        // The background is Sample 10, and the zoom label follows the saved Small mode.
        Assert.Equal(("Sample 10", "Small"), (Bg.name, Zoom));
        Assert.Single(Field<FireworkShow>(Ctrl, "show").FireworkArray);
        Assert.Empty(Field<FireworkShow>(Ctrl, "cityShow").FireworkArray);
    }

    [Fact]
    public void G2_TapLaunchesTheSelectedFireworkAtTheTap()
    {
        StartGame();
        // With Random off, a tap launches the selected firework.
        Run("press Random off");
        Run("tap 640 360");
        Transform peony = One("Firework Peony").transform;
        Near(Vector3.zero, peony.position);
        // A w of 1 would mean the identity rotation, so the peony was given a rotation.
        Assert.NotEqual(1f, peony.rotation.w);
        // Index 3 launches a streamer. It starts below the screen and, within 120 frames, leaves a
        // peony burst to the right of the first one.
        Ctrl.SetSelectedFireworkIndex(3);
        Run("tap 960 540");
        Transform streamer = One("Firework Streamer").transform;
        Assert.True(Camera.main.WorldToScreenPoint(streamer.position).y < 0, "starts below the screen");
        Run("frames 120");
        Assert.Empty(Named("Firework Streamer"));
        Vector3 burst = Named("Firework Peony").Select(g => g.transform.position).Single(p => p.x > 1);
        // The burst is near the tapped height at depth 50, within 0.4 units.
        Assert.Equal(At(960, 540, 50).y, burst.y, 0.4);
    }

    [Fact]
    public void G2_RandomModeLaunchesOnlyChosenOnesNotTheSelected()
    {
        StartGame();
        Ctrl.SetSelectedFireworkIndex(3);
        // In random mode the selected index 3 is ignored for all 30 taps.
        for (int i = 0; i < 30; i++) Run("tap 640 360");
        var names = Named("Firework").Select(g => g.name).Where(n => n.EndsWith("(Clone)")).Distinct().ToList();
        Assert.True(names.Count > 1);
        // Only clones of Peony, Willow and Image appear, never the Streamer.
        Assert.All(names, n => Assert.Matches(@"^Firework (Peony|Willow|Image)\(Clone\)$", n));
        Run("press Random off");
        Run("tap 640 360");
        // Once Random is off, a single tap launches the selected Streamer.
        One("Firework Streamer");
    }

    [Fact]
    public void G3_FireworkButtonsSelectAndTheChosenOnesMenuMarksIt()
    {
        StartGame();
        Run("press \"Chosen Ones/Button 2\"");
        Assert.Equal(2, Ctrl.SelectChosenOne);
        GameObject menu = Find("Chosen Ones");
        // Switching the menu off and on re-enables it before its marks are checked.
        menu.SetActive(false);
        menu.SetActive(true);
        Assert.True(Get<Image>("Button 2/Image").enabled && !Get<Image>("Button 0/Image").enabled);
        Assert.Same(Get<FireworkDatabase>("Firework Database").fireworks[1].Icon, Get<Image>("Chosen Ones/Button 1").sprite);
        // Besides these, the menu's Button 0 and Button 1 exist, but there is no Button 3.
        Assert.Null(Find("Chosen Ones/Button 3"));
        var group = menu.GetComponent<CanvasGroup>();
        Run("press Random on");
        // Random mode hides the menu and stops it from taking input through its CanvasGroup.
        Assert.True(group.alpha == 0 && !group.interactable && !group.blocksRaycasts);
        Run("press Random off");
        Assert.True(group.alpha == 1 && group.interactable && group.blocksRaycasts);
        Ctrl.SetSelectedFireworkIndex(3);
        // Selecting index 3 from code still sets SelectChosenOne to 3, even though no menu button
        // has that number.
        Assert.Equal(3, Ctrl.SelectChosenOne);
    }

    [Fact]
    public void G6_DragMovesAnEmitterAndLaunchesAtTheRelease()
    {
        StartGame();
        Run("press Random off");
        // A drag from pixel (200, 200) to pixel (900, 500).
        Run("drag 200 200 900 500");
        GameObject emitter = Find("0");
        Assert.NotNull(emitter.GetComponent<ParticleSystem>());
        // The emitter named "0" follows the pointer to the release point at depth 50, and the
        // peony launches there.
        Near(At(900, 500, 50), emitter.transform.position);
        Near(At(900, 500, 50), One("Firework Peony").transform.position);
        Run("frames 290");
        Assert.NotNull(Find("0"));
        Run("frames 20");
        // The emitter still exists after 290 frames and is gone after 310.
        Assert.Null(Find("0"));
    }

    [Fact]
    public void G9_BackgroundButtonsShowSampleLiveCameraOrCustomImage()
    {
        string file = Path.Combine(Application.persistentDataPath, "g9.png");
        // Writes an image into persistentDataPath, where the Custom Grid lists it under its file
        // name. It is 1280 wide, as asserted below.
        Application.CaptureScreenshot(file, 1);
        try
        {
            StartGame();
            Run("press \"Backgrounds Samples/Button 1\"");
            Material m = Get<MeshRenderer>("Background Plane").material;
            Assert.Equal("Sample 1", Bg.name);
            Assert.Equal(0.316, m.mainTextureScale.y, 0.001);
            // 0.684 + 0.316 = 1, so the visible strip is the top 0.316 of the texture.
            Assert.Equal(0.684, m.mainTextureOffset.y, 0.001);
            Assert.Equal((BackgroundState.Sample, 1), (Prefs.BackgroundState, Prefs.BackgroundSampleIndex));
            Run("press \"Button Live\"");
            var cam = Assert.IsType<WebCamTexture>(Bg);
            // "Back Camera" is the second device, so WebCamIndex is stored as 1.
            Assert.True(cam.isPlaying && cam.deviceName == "Back Camera" && Get<VRCamPivot>("Main Camera").enabled);
            Assert.Equal((BackgroundState.WebCam, 1), (Prefs.BackgroundState, Prefs.WebCamIndex));
            Run("frames 1");
            Assert.True(Camera.main.transform.forward != Vector3.forward, "the pivot follows the gyroscope");
            Run("press \"Backgrounds Samples/Button 2\"");
            // Choosing a sample while live stops the webcam texture.
            Assert.False(cam.isPlaying, "leaving the live camera stops it");
            Run("press \"Button Live\"");
            Run("press \"Custom Grid/g9.png\"");
            // A custom image turns the camera pivot off again.
            Assert.Equal((1280, BackgroundState.Custom, false), (Bg.width, Prefs.BackgroundState, Get<VRCamPivot>("Main Camera").enabled));
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void G10_ZoomButtonTogglesBigAndSmallAndSavesIt()
    {
        StartGame();
        Run("press Zoom");
        // The scene starts in Big, so the first press switches to Small.
        Assert.Equal(("Small", CameraZoomMode.Small), (Zoom, Prefs.ZoomMode));
        Run("press Zoom");
        Assert.Equal(("Big", CameraZoomMode.Big), (Zoom, Prefs.ZoomMode));
    }

    [Fact]
    public void G10_ZoomRefusedWhileRecordingOrPlaying()
    {
        StartGame();
        Text zoom = Get<Text>("Zoom Text");
        Panel();
        Run("press Record");
        // Called directly, because the zoom button cannot be pressed while its HUD is hidden.
        Ctrl.CamZoomButton(); // the HUD with the zoom button is hidden while recording
        Run("press Stop");
        Run("press Play");
        Run("press Zoom");
        // The zoom stays Big, and no "zoom mode" key is ever saved.
        Assert.Equal(("Big", false), (zoom.text, PlayerPrefs.HasKey("zoom mode")));
    }

    [Fact]
    public void G11_VolumeSliderSampleButtonsAndCustomMusic()
    {
        StartGame();
        var music = Get<AudioSource>("Scene Controller");
        Run("press Volume 0.3");
        Assert.Equal((0.3f, 0.3f), (music.volume, Prefs.MusicVolume));
        Run("frames 60");
        Run("click \"Sample 3\"");
        // After 60 frames of play, choosing Sample 3 starts its clip from the beginning.
        Assert.True(music.clip.name == "Music 3" && music.isPlaying && music.time < 0.1f);
        Run("press \"Custom Music\"");
        Assert.False(music.isPlaying);
        // Custom Music stops the player and switches the music source to the iPod library.
        Assert.Equal(VisualizerStudio.MusicSource.iPodLibrary, Field<VisualizerStudio.MusicSource>(Ctrl, "currentMusicSource"));
    }

    [Fact]
    public void G12_ShareMailsTheVideoOnlyWhenItExists()
    {
        string video = EveryplayExtras.GetVideoPath();
        // The video is removed first, so the first Share finds no file.
        File.Delete(video);
        StartGame();
        Run("press Share");
        Assert.Contains("Log: Unable to find Everyplay MP4 file.", Logs);
        // An empty file is enough for Share to compose the mail with it as the attachment.
        File.WriteAllBytes(video, new byte[0]);
        Run("press Share");
        Assert.Contains(Logs, l => l.Contains("e-mail composer") && l.Contains("attachment='" + video + "'"));
    }

    [Fact]
    public void G13_AdButtonShowsAReadyAd()
    {
        StartGame();
        Run("press Ad");
        Assert.Contains("Log: Advertisement: an ad was shown", Logs);
    }

    [Fact]
    public void G15_DeviceSettingsAndPrefsKeys()
    {
        StartGame();
        ActionSceneController c = Ctrl;
        c.ScreenCanDarken = false;
        // Forbidding the screen to darken maps to NeverSleep, and allowing it maps to
        // SystemSetting.
        Assert.Equal((SleepTimeout.NeverSleep, false), (Screen.sleepTimeout, c.ScreenCanDarken));
        c.ScreenCanDarken = true;
        Assert.Equal((SleepTimeout.SystemSetting, true), (Screen.sleepTimeout, c.ScreenCanDarken));
        c.SetAutorotationForVR(true);
        // VR mode turns off both portrait orientations, and leaving it turns them back on.
        Assert.False(Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown);
        c.SetAutorotationForVR(false);
        Assert.True(Screen.autorotateToPortrait && Screen.autorotateToPortraitUpsideDown);
        // These are the defaults of a fresh start.
        Assert.Equal((1f, BackgroundState.Sample, 5, 0, "", 0f, true), (Prefs.MusicVolume, Prefs.BackgroundState, Prefs.BackgroundSampleIndex, Prefs.WebCamIndex, Prefs.CustomImagePath, Prefs.PlaybackOffset, Prefs.DrawMode));
        Prefs.PlaybackOffset = 0.25f; Prefs.CustomImagePath = "a.png"; Prefs.DrawMode = false; Prefs.WebCamIndex = 1;
        // Each setter writes its PlayerPrefs key. DrawMode false is stored as the int 0.
        Assert.Equal((0.25f, "a.png", 0, 1), (PlayerPrefs.GetFloat("music time offset"), PlayerPrefs.GetString("custom image path"), PlayerPrefs.GetInt("draw mode"), PlayerPrefs.GetInt("web cam index")));
    }
}
