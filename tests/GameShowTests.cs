/*
 * Drives recorded firework shows end to end through the text commands that `Run` sends, then reads
 * the saved XML back from `Prefs` to check what was stored. Recording is checked in the Action
 * scene and in the City scene. Playback is checked for timing, looping and ending. Empty and
 * corrupt saves are covered, and so are the two particle effects and a round trip of
 * `FireworkShow` through XML. Times are counted in frames at sixty per second, so 37/60 is
 * thirty-seven frames.
 */
using System.Collections.Generic;
using System.Linq;
using MusicalFireworks;
using UnityEngine;
using Xunit;

namespace Tests;

public class GameShowTests : Game
{
    [Fact]
    public void G4_RecordSavesTheShowInPrefs()
    {
        StartGame();
        Run("press Random off");
        Run("press Zoom");
        Panel();
        Run("frames 30");
        // Recording must restart the music from zero, swap the main HUD for the recording HUD,
        // start Everyplay and lock out portrait rotation until Stop.
        Run("press Record");
        var music = Get<AudioSource>("Scene Controller");
        Assert.True(music.isPlaying && music.time < 0.02f);
        Assert.True(Find("Recording HUD") && !Find("Main HUD") && Everyplay.IsRecording() && !Screen.autorotateToPortrait);
        Run("frames 29");
        Run("tap 640 360");
        Run("drag 200 200 900 500");
        Run("press Stop");
        FireworkShow show = FireworkShow.CreateFromXml(Prefs.Show);
        // A recording made in the Action scene writes only `Prefs.Show`, so the city slot stays
        // empty.
        Assert.Equal((CameraZoomMode.Small, 2, ""), (show.ZoomMode, show.FireworkArray.Count, Prefs.CityShow));
        Assert.Equal(37 / 60.0, show.Duration, 0.005);
        Assert.Equal((0, 0), (show.FireworkArray[0].index, show.FireworkArray[1].index));
        // The tap at the centre and the drag's end point give the two recorded positions, and both
        // use firework index 0.
        Near(new Vector3(0, 0, 50), show.FireworkArray[0].position);
        Near(At(900, 500, 100), show.FireworkArray[1].position);
        Assert.Equal(0.5, show.FireworkArray[0].time, 0.005);
        Assert.Equal(0.6, show.FireworkArray[1].time, 0.005);
        // Stopping undoes each change made when recording started and opens the record popup.
        Assert.True(Find("Record Popup") && Find("Main HUD") && !Everyplay.IsRecording() && Screen.autorotateToPortrait);
    }

    [Fact]
    public void G4_RecordToolbarWithoutPurchaseOpensTheStore()
    {
        // With the recording product left unpurchased, as each test starts, the toolbar opens the
        // store instead of the record panel.
        StartGame();
        Run("press \"Record Toolbar\"");
        Assert.True(Get<Animator>("Store Popup").GetBool("Open"));
        Assert.Null(Find("Record Panel"));
    }

    [Fact]
    public void G4_G9_CityContentRecordsTheCityShowAndIgnoresBackgrounds()
    {
        StartGame();
        Run("press Random off");
        Run("press Zoom");
        Panel();
        Material bg = Get<MeshRenderer>("Background Plane").material;
        Find("Main Content").SetActive(false);
        Run("press \"Backgrounds Samples/Button 3\"");
        // The background changes while main content is hidden, but the choice is not saved to
        // player prefs.
        Assert.Equal(("Sample 10", false), (bg.mainTexture.name, PlayerPrefs.HasKey("background state")));
        Run("press Record");
        Run("tap 640 360");
        Run("press Stop");
        FireworkShow city = FireworkShow.CreateFromXml(Prefs.CityShow);
        Near(Vector3.zero, Assert.Single(city.FireworkArray).position);
        // Recording with main content hidden writes only `CityShow`, and `Show` stays empty.
        Assert.Equal((CameraZoomMode.Small, ""), (city.ZoomMode, Prefs.Show));
    }

    [Fact]
    public void G5_PlayLaunchesEachRecordedFireworkInTime()
    {
        Prefs.Show = Show(2, (1, 3, 0.5f), (0, -3, 1));
        StartGame();
        Run("press Zoom");
        Panel();
        Run("frames 30");
        Run("press Play");
        var music = Get<AudioSource>("Scene Controller");
        Assert.True(music.isPlaying && music.time < 0.02f && Zoom == "Small");
        // The first firework is due at 0.5 s, which is frame 30, so none exists at frame 25 and
        // one exists by frame 35.
        Run("frames 25");
        Assert.Empty(Named("Firework Willow"));
        Run("frames 10");
        Near(new Vector3(3, 1, 2), One("Firework Willow").transform.position);
        Run("frames 30");
        // The second firework is due at 1 s, which is frame 60, so it is checked at frame 65.
        Near(new Vector3(-3, 1, 2), One("Firework Peony").transform.position);
        Run("press Stop");
        Assert.True(Find("Play") && !Find("Stop"));
    }

    [Fact]
    public void G5_PlaybackLoopsOnlyShowsLongerThanFiveSeconds()
    {
        // A 4 s show and a 6 s show bracket the five-second limit for looping.
        foreach (var (duration, loops) in new[] { (4f, false), (6f, true) })
        {
            Prefs.Show = Show(duration, (1, 0, 0.5f));
            StartGame();
            Panel();
            Run("press Play");
            // After 300 frames, which is 5 s, the launch at 0.5 s has already burnt out.
            Run("frames 300");
            Assert.Empty(Named("Firework Willow"));
            Run("frames 120");
            // At 7 s a 6 s show has looped and relaunched its 0.5 s firework, with the music about
            // 1 s in. A 4 s show has not looped.
            Assert.Equal(loops ? 1 : 0, Named("Firework Willow").Count);
            Assert.Equal(loops, Get<AudioSource>("Scene Controller").time < 1.5f);
        }
    }

    [Fact]
    public void G1_EmptyAndCorruptSavedShows()
    {
        StartGame();
        Panel();
        Run("press Record");
        Run("press Stop");
        // Stopping with no taps still saves a show, with an empty firework list.
        Assert.Contains("<FireworkArray />", Prefs.Show);
        StartGame();
        Assert.Empty(Field<FireworkShow>(Ctrl, "show").FireworkArray);
        Panel();
        Run("press Play");
        Run("frames 30");
        // A cut-off document makes the loader throw once while the game starts.
        Prefs.Show = "<FireworkShow><Duration>";
        StartGame();
        Assert.Single(Logs, l => l.StartsWith("Exception: System.InvalidOperationException"));
        // The log has to be cleared here, or the check for exceptions at disposal would fail the
        // test.
        Logs.Clear();
        Panel();
        Run("press Record");
        Run("press Stop");
        // Recording over a corrupt save replaces it with a show that can be read.
        Assert.Empty(FireworkShow.CreateFromXml(Prefs.Show).FireworkArray);
    }

    [Fact]
    public void G14_CityTapsRecordsPlaysAndGoesBack()
    {
        StartGame();
        Run("press City");
        Run("frames 40");
        Assert.Equal("City", Application.loadedLevelName);
        Run("tap 640 360");
        Assert.InRange(Vector3.Distance(new Vector3(-0.9433413f, 66, -28.704472f), One("Firework Peony").transform.position), 0, 24.01f);
        Run("press Random");
        Run("press Record");
        Run("frames 30");
        Run("tap 640 360");
        Run("frames 30");
        Run("press Stop");
        FireworkShow show = FireworkShow.CreateFromXml(Prefs.CityShow);
        // The tap came after 30 frames plus one, so it is stored at 31/60 s. Stop came 31 frames
        // later, which makes the duration 62/60 s.
        Assert.Equal(31 / 60.0, Assert.Single(show.FireworkArray).time, 0.005);
        Assert.Equal(62 / 60.0, show.Duration, 0.005);
        int clones = Named("Firework").Count(g => g.name.EndsWith("(Clone)"));
        Run("press Play");
        Run("frames 40");
        // Playback launches exactly one new cloned firework, the one that was recorded.
        Assert.Equal(clones + 1, Named("Firework").Count(g => g.name.EndsWith("(Clone)")));
        Run("press Back");
        Run("frames 40");
        Assert.Equal("Action", Application.loadedLevelName);
    }

    [Fact]
    public void G14_CityPlaybackEndsOnceItsDurationHasPassed()
    {
        Prefs.CityShow = Show(1.5f);
        Run("load City");
        Run("press Play");
        // A 1.5 s show lasts 90 frames, so it is still playing at frame 80 and has stopped by
        // frame 100.
        Run("frames 80");
        Assert.True(Find("Stop") && !Find("Play"));
        Run("frames 20");
        Assert.True(Find("Play") && !Find("Stop"));
    }

    [Fact]
    public void G16_ParticleTextureMakesAParticlePerPixelFlyingOutward()
    {
        var go = new GameObject("Image", typeof(ParticleSystem), typeof(ParticleTexture));
        var ps = go.GetComponent<ParticleSystem>();
        ps.enableEmission = false;
        var tex = new Texture2D(4, 2);
        // The texture is 4 by 2, so it has eight pixels. Red rises with the pixel index, and pixel
        // 5 alone is nearly transparent.
        for (int i = 0; i < 8; i++) tex.SetPixel(i % 4, i / 4, new Color(i / 8f, 0, 1, i == 5 ? 0.05f : 1));
        Example.Build.Set(go.GetComponent<ParticleTexture>(), "source", tex);
        Frames(1);
        var p = new ParticleSystem.Particle[8];
        Assert.Equal(8, ps.GetParticles(p));
        for (int i = 0; i < 8; i++)
        {
            // Each pixel's offset from the centre is (x-2, y-1) scaled by 0.001. For example,
            // pixel 7 is at (2,1), which gives (0.001, 0).
            Vector3 v = p[i].velocity, o = new Vector3(i % 4 - 2, i / 4 - 1, 0) * 0.001f;
            Assert.Equal((i / 8f, 0.1f), (p[i].color.r, p[i].size));
            // Expected position is the offset, plus a fixed shift, plus one frame of motion.
            Near(o + new Vector3(0.002f, 0.001f, 0) + v / 60, p[i].position);
            Assert.Equal(o.magnitude * 10, v.magnitude, 0.0001);
            // Pixel 6 sits at offset zero, so it has no outward direction to check.
            if (i != 6) Assert.InRange(Vector3.Dot(o.normalized, v.normalized), 0.95f, 1);
        }
        Frames(9);
        // One particle has died within ten frames.
        Assert.Equal(7, ps.particleCount);
    }

    [Fact]
    public void G17_ScatterGivesRandomVelocitiesOnceAfterScatterTime()
    {
        var go = new GameObject("Scatter", typeof(ParticleSystem), typeof(FireworkScatterEffect));
        var ps = go.GetComponent<ParticleSystem>();
        ps.enableEmission = false;
        ps.Emit(50);
        var p = new ParticleSystem.Particle[50];
        Frames(115);
        ps.GetParticles(p);
        // Before the scatter time, every particle keeps its starting speed of 5.
        Assert.All(p, q => Assert.Equal(5, q.velocity.magnitude, 0.001));
        Frames(10);
        ps.GetParticles(p);
        Vector3[] v = p.Select(q => q.velocity).ToArray();
        Assert.All(v, q => Assert.InRange(q.magnitude, 0, 2.0001f));
        // After scattering, speeds are at most 2 and are nearly all different from each other.
        Assert.True(v.Distinct().Count() > 45);
        Frames(60);
        ps.GetParticles(p);
        // Sixty frames later the velocities are unchanged, so the scatter happened only once.
        Assert.Equal(v, p.Select(q => q.velocity));
    }

    [Fact]
    public void G18_ShowRoundTripsThroughXml()
    {
        var show = new FireworkShow
        {
            Duration = 7.5f, ZoomMode = CameraZoomMode.Small, FireworkArray = new List<FireworkShow.Firework>
            {
                new FireworkShow.Firework { index = 3, position = new Vector3(1, -2, 3.5f), time = 0.25f },
                new FireworkShow.Firework { index = 1, time = 1 }
            }
        };
        string xml = show.SerializeToXml();
        FireworkShow back = FireworkShow.CreateFromXml(xml);
        // The zoom mode is written as the enum's name rather than as a number.
        Assert.Contains("<ZoomMode>Small</ZoomMode>", xml);
        Assert.Equal((7.5f, CameraZoomMode.Small), (back.Duration, back.ZoomMode));
        Assert.Equal(show.FireworkArray, back.FireworkArray);
    }
}
