/*
 * Checks the streamer mode and the streamer buttons. Streamers rise from below the screen at one-
 * or two-second gaps, each with an on-screen button. Pressing a button replaces its streamer with
 * a firework at the same spot. Streamers that pass the top are counted as lost.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests;

public class GameStreamerTests : Game
{
    /// <summary>
    /// Reads the private list through reflection on each access, so it always shows the
    /// controller's current streamers.
    /// </summary>
    private static List<GameObject> Streamers => Field<List<GameObject>>(Ctrl, "currentStreamers");

    [Fact]
    public void G7_StreamerGameLaunchesStreamersWithButtonsThatFireThem()
    {
        StartGame(true);
        Assert.Null(Find("Firework TouchPad"));
        var seen = new HashSet<GameObject>();
        var times = new List<float>();
        // 400 frames is about 6.7 s. Each streamer is timed from the frame it first appears in the
        // list.
        for (int i = 0; i < 400; i++)
        {
            foreach (GameObject s in Streamers)
                if (seen.Add(s))
                {
                    times.Add(Time.time);
                    Assert.True(Camera.main.WorldToScreenPoint(s.transform.position).y < 0, "launched below the screen");
                }
            Frames(1);
        }
        Assert.All(times.Zip(times.Skip(1), (a, b) => b - a), gap => Assert.True(System.Math.Abs(gap - 1) < 0.05 || System.Math.Abs(gap - 2) < 0.05, "gap " + gap));
        GameObject first = Streamers[0];
        Vector3 at = first.transform.position, screen = Camera.main.WorldToScreenPoint(at);
        Vector3 button = Find("Streamer Buttons/0").transform.position;
        // A button sits at its streamer's screen position.
        Assert.Equal((screen.x, screen.y), (button.x, button.y));
        Run("press \"Streamer Buttons/0\"");
        // A destroyed Unity object compares as false.
        Assert.False(first);
        Assert.DoesNotContain(first, Streamers);
        Assert.Contains(Named("Firework"), g => g.name.EndsWith("(Clone)") && (g.transform.position - at).magnitude < 0.01f);
    }

    [Fact]
    public void G7_StreamersLeavingTheTopAreCountedLost()
    {
        StartGame(true);
        GameObject first = Streamers[0];
        // After 10 s the first streamer has gone off the top and been counted as lost.
        Run("frames 600");
        Assert.False(first);
        Assert.InRange(Field<int>(Ctrl, "lostStreamersCount"), 1, 10);
        Assert.All(Streamers, s => Assert.InRange(Camera.main.WorldToScreenPoint(s.transform.position).y, -1000, Screen.height));
    }

    [Fact]
    public void G8_StreamerButtonTurnsOneEmitterOnAndLettingGoAllOff()
    {
        StartGame();
        var emitters = new[] { Get<ParticleSystem>("Streamer Emitter 0"), Get<ParticleSystem>("Streamer Emitter 1") };
        Run("down Streamer");
        Assert.Single(emitters, e => e.enableEmission);
        Run("down Streamer");
        // A second press followed by a release turns off both emitters, not just one.
        Run("up Streamer");
        Assert.All(emitters, e => Assert.False(e.enableEmission));
    }
}
