/*
 * Tests how the Controls example scene handles the pointer: which control an interface camera
 * finds under a pixel, when a button fires, how drags and scrolls reach the panel that holds it,
 * and how a press falls through to a lower camera. ControlsWorld holds the helpers shared by the
 * control test classes. Px projects a world point to a pixel through the "Interface Camera", and
 * Mouse sends a scripted mouse event at that pixel. Cam and Ctrl build bare cameras and controls,
 * so a test can lay out its own scene without loading one. Probe records each sender passed to Hit
 * and takes a render-settings snapshot in OnPreRender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZenviNo;

namespace Tests
{
    public class Probe : MonoBehaviour
    {
        public List<object> Got = new List<object>();
        public string Seen;
        void Hit(object sender) { Got.Add(sender); }
        void OnPreRender() { Seen = Now(); }
        /// <summary>
        /// Reads each public property of RenderSettings with no instance and joins the values with
        /// "|". Two snapshots are equal only if every one of those settings matches.
        /// </summary>
        public static string Now() => string.Join("|", typeof(RenderSettings).GetProperties().Select(p => p.GetValue(null)));
    }

    public abstract class ControlsWorld : World
    {
        protected const string OK = "Log: Button OK pressed";
        protected static void Controls() { StartGame(); Run("load Controls"); }
        protected static InterfaceCamera IC => Get<InterfaceCamera>("Interface Camera");
        protected static Vector3 At(string name) => Find(name).transform.position;
        protected static Vector3 Px(Vector3 world) => Get<Camera>("Interface Camera").WorldToScreenPoint(world);
        /// <summary>
        /// Invariant formatting keeps a dot as the decimal separator in the command under any
        /// current culture.
        /// </summary>
        protected static void Mouse(string act, Vector3 world) { Vector3 p = Px(world); Run(FormattableString.Invariant($"mouse {act} {p.x} {p.y}")); }
        protected static void Set(object o, string field, object value) { Example.Build.Set(o, field, value); }
        protected static Probe NewProbe() => new GameObject("Probe", typeof(Probe)).GetComponent<Probe>();

        /// <summary>
        /// A culling mask of -1 has every bit set, so by default the camera sees every layer.
        /// </summary>
        protected static InterfaceCamera Cam(string name, float depth, int mask = -1)
        {
            var go = new GameObject(name, typeof(Camera));
            go.GetComponent<Camera>().depth = depth;
            go.GetComponent<Camera>().cullingMask = mask;
            return go.AddComponent<InterfaceCamera>();
        }

        /// <summary>
        /// Places a control of size one at (0, 0, z). Its target is the probe's GameObject, or null
        /// when no probe is given, and "Hit" is the method that receives the action.
        /// </summary>
        protected static T Ctrl<T>(string name, float z, Probe target) where T : Control
            => Example.Build.Control<T>(name, null, new Vector3(0, 0, z), Vector2.one, target?.gameObject, "Hit");
    }

    public class ControlsPointerTests : ControlsWorld
    {
        [Fact]
        public void Z1_PressGrabsTheNearestControlUnderThePointer()
        {
            Controls();
            var ok = Get<Button>("OK");
            Assert.Same(ok, IC.GetControlFromCoord(Px(At("OK"))));
            // This point lies off to the side at the same depth as OK, where no control stands.
            Assert.False(IC.HitTest(Px(new Vector3(3, 0, 10))));
            Mouse("down", At("OK"));
            // Only the control that holds the press reports an interaction position. The Panel
            // gets none while the press is on OK, and OK loses its own position when the button is
            // released.
            Assert.NotNull(IC.GetInteractionPosition(ok));
            Assert.Null(IC.GetInteractionPosition(Get<DragBox>("Panel")));
            Mouse("up", At("OK"));
            Assert.Null(IC.GetInteractionPosition(ok));
        }

        [Fact]
        public void Z2_ButtonSendsItsActionOnRelease()
        {
            Controls();
            var handled = new List<Button>();
            Get<Button>("OK").ButtonHandler = handled.Add;
            Mouse("down", At("OK"));
            // Nothing is logged on the press itself. Assert.Single then shows that the release
            // logs the action exactly once.
            Assert.DoesNotContain(OK, Logs);
            Mouse("up", At("OK"));
            Assert.Single(Logs, OK);
            Assert.Same(Get<Button>("OK"), Assert.Single(handled));
        }

        [Fact]
        public void Z5_DummyTakesPressesSoNothingBehindItGetsAny()
        {
            Cam("Interface Camera", 0);
            Probe p = NewProbe();
            Ctrl<Button>("Back", 10, p);
            // The Dummy stands at z 9, in front of Back at z 10, and both are centred on the
            // screen's middle pixel.
            Ctrl<Dummy>("Front", 9, null);
            Run("click 640 360");
            // A whole press, drag and release starts on the Dummy, which shows that a drag does
            // not pass through to Back either.
            foreach (string c in new[] { "down 640 360", "move 700 400", "move 760 440", "up 760 440" }) Run("mouse " + c);
            Assert.Empty(p.Got);
            Find("Front").SetActive(false);
            Run("click 640 360");
            // With the Dummy inactive, the same click reaches Back, and the probe records exactly
            // one sender.
            Assert.Single(p.Got);
        }

        [Fact]
        public void Z14_InteractionCameraManagerAsksEachInterfaceCameraOnAClick()
        {
            Controls();
            Run("click OK");
            Assert.Equal(new[] { IC }, Field<InterfaceCamera[]>(Get<InteractionCameraManager>("Interaction Camera Manager"), "allCameras"));
            Assert.Single(Logs, OK);
        }

        [Fact]
        public void ATinyMoveStaysAClick_ARefusedDragMovesTheContainer()
        {
            Controls();
            Vector3 ok = At("OK");
            var panel = Get<DragBox>("Panel");
            // A move of 0.02 units still ends as a click on OK.
            Mouse("down", ok); Mouse("move", ok + Vector3.right * 0.02f); Mouse("up", ok);
            Assert.Single(Logs, OK);
            // A rise of 0.2 and then 0.6 turns the press into a drag, which the button hands to
            // the Panel.
            Mouse("down", ok); Mouse("move", ok + Vector3.up * 0.2f);
            Vector3 a = IC.GetInteractionPosition(panel).Value;
            Mouse("move", ok + Vector3.up * 0.6f);
            Vector3 b = IC.GetInteractionPosition(panel).Value;
            Mouse("up", ok + Vector3.up * 0.6f);
            // The panel starts at y 0, so its position equals the pointer's rise between the two
            // drag samples.
            Assert.Equal(b.y - a.y, panel.transform.position.y, 4);
            // Releasing the drag adds no second OK log.
            Assert.Single(Logs, OK);
        }

        [Fact]
        public void APressMissedByTheTopCameraGoesToTheLowerOne()
        {
            // ~(1 << 8) is every layer except 8. Because B is put on layer 8, the Top camera
            // cannot see it, and only Low, at depth 0, can take the press.
            Cam("Top", 1, ~(1 << 8));
            InterfaceCamera low = Cam("Low", 0);
            Probe p = NewProbe();
            var b = Ctrl<Button>("B", 10, p);
            b.gameObject.layer = 8;
            Run("click 640 360");
            Assert.Same(b, Assert.Single(p.Got));
            Assert.Same(low, b.ControlCamera);
            // Two cameras of equal depth hand a press over nothing on once, not back and forth.
            Cam("Twin", 0);
            // This pixel hits nothing, and Low and Twin share depth 0. The click has to end
            // without reaching B, so the probe's count stays at one.
            Run("click 100 100");
            Assert.Single(p.Got);
        }

        [Fact]
        public void ScrollOverAButtonScrollsItsContainer_OverNothingNothing()
        {
            Controls();
            Transform panel = Find("Panel").transform;
            Input.mousePosition = Px(At("OK"));
            Run("scroll 5");
            // Five scroll steps over OK move the panel from 0 to y -0.5.
            Assert.Equal(-0.5f, panel.position.y, 4);
            Input.mousePosition = Px(new Vector3(3, 0, 10));
            Run("scroll 5");
            // Scrolling over an empty point leaves the panel where it was.
            Assert.Equal(-0.5f, panel.position.y, 4);
        }
    }
}
