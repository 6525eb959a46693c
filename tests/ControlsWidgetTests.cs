/*
 * Tests widgets of the Controls scene through scripted mouse events. It covers the DragBox panel
 * following a drag along one axis, coasting and slowing after release, and stopping at its bounds.
 * It also covers the slider thumb mapping its place on the track to a value and reporting it, and
 * the corner anchor sitting on its camera's viewport corner. Each test loads the scene and
 * converts world points to pointer pixels with the ControlsWorld helpers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ZenviNo;

namespace Tests
{
    public class ControlsWidgetTests : ControlsWorld
    {
        [Fact]
        public void Z3_DragBoxFollowsOnItsAxisThenDriftsAndSlows()
        {
            Controls();
            var panel = Get<DragBox>("Panel");
            Transform t = panel.transform;
            var p = new Vector3(1.5f, 0, 10);
            // The press lands on the panel beside OK. The pointer then moves diagonally, but the
            // panel follows only along y.
            Mouse("down", p); Mouse("move", p + new Vector3(0.2f, 0.1f, 0));
            Vector3 a = IC.GetInteractionPosition(panel).Value;
            Mouse("move", p + new Vector3(0.6f, 0.5f, 0));
            Vector3 b = IC.GetInteractionPosition(panel).Value;
            // The panel starts at 0, so its y equals the pointer's rise after the drag was taken,
            // and its x does not change.
            Assert.Equal(b.y - a.y, t.position.y, 4);
            Assert.Equal(0f, t.position.x);
            float y = t.position.y;
            // The last 0.05 of rise at the release gives the panel a speed, and d is the step it
            // makes at once.
            Mouse("up", p + new Vector3(0.6f, 0.55f, 0));
            float d = t.position.y - y;
            Assert.True(d > 0.04f);
            Frames(1);
            // Each frame the step shrinks by 5/60, so the next step is d * (1 - 5/60).
            Assert.Equal(d * (1 - 5f / 60), t.position.y - y - d, 4);
            Frames(300);
            // The steps form d + d*r + d*r^2 + ... with r = 1 - 5/60, and their sum is d / (5/60)
            // = 12d. After 300 frames, r^300 is negligible.
            Assert.Equal(y + 12 * d, t.position.y, 3);
        }

        [Fact]
        public void DragBoxHeldAtItsBounds()
        {
            Controls();
            Transform t = Find("Panel").transform;
            var p = new Vector3(1.5f, 0, 10);
            Mouse("down", p); Mouse("move", p + Vector3.up * 0.2f); Mouse("move", p + Vector3.up * 3.5f); Mouse("up", p + Vector3.up * 4);
            // Pulling up by 3.5 and then 4 holds the panel at its upper bound, local y 2, and
            // frames of coasting do not move it past that bound.
            Assert.Equal(2f, t.localPosition.y);
            Frames(5);
            Assert.Equal(2f, t.localPosition.y);
            Input.mousePosition = Px(At("OK"));
            Run("scroll 50");
            // At the 0.1 per scroll step seen in the pointer tests, 50 steps would give 2 - 5 =
            // -3. The panel is held at its lower bound of -2.
            Assert.Equal(-2f, t.localPosition.y);
        }

        [Fact]
        public void Z4_SliderThumbDraggedAlongItsTrackSendsItsValue()
        {
            Controls();
            var thumb = Get<SliderThumb>("Thumb");
            var values = new List<float>();
            thumb.ValueChangedHandler = s => values.Add(s.GetSliderValue());
            // The track runs from -2 to 2, so a start at -1 is the value 0.25.
            Assert.Equal(-1f, thumb.transform.localPosition.x);
            Vector3 p = thumb.transform.position;
            Mouse("down", p); Mouse("move", p + Vector3.right * 0.5f); Mouse("move", p + Vector3.right); Mouse("move", p + Vector3.right * 2);
            float v = thumb.GetSliderValue();
            // The pointer's last place, projected at the hit's distance (a little beyond the track), not the move before.
            Assert.Equal(0.7587f, v, 3);
            // The value maps linearly onto the track. For 0.7587, -2 + 4 * 0.7587 is about 1.035.
            Assert.Equal(-2 + 4 * v, thumb.transform.localPosition.x, 4);
            Assert.Equal(0f, thumb.transform.localPosition.y);
            // The log rounds the value to two decimals.
            Assert.Equal("Log: Slider Thumb at " + v.ToString("0.00"), Logs[^1]);
            thumb.SetSliderValue(0.5f);
            // SetSliderValue also calls the handler, so the last two values recorded are the
            // dragged value and then 0.5.
            Assert.Equal(new[] { v, 0.5f }, values.Skip(values.Count - 2));
        }

        [Fact]
        public void SliderClampedAtBothEnds()
        {
            Controls();
            var thumb = Get<SliderThumb>("Thumb");
            thumb.SetSliderValue(-1);
            // -1 is clamped to 0, which puts the thumb at the left end, x -2.
            Assert.Equal((-2f, "Log: Slider Thumb at 0.00"), (thumb.transform.localPosition.x, Logs[^1]));
            thumb.SetSliderValue(2);
            // 2 is clamped to 1, which puts the thumb at the right end, x 2.
            Assert.Equal((2f, "Log: Slider Thumb at 1.00"), (thumb.transform.localPosition.x, Logs[^1]));
            Vector3 p = thumb.transform.position;
            Mouse("down", p); Mouse("move", p + Vector3.right * 0.3f); Mouse("move", p + Vector3.right); Mouse("move", p + Vector3.right * 2);
            // Dragging right from the right end leaves the value at 1.
            Assert.Equal(1f, thumb.GetSliderValue());
        }

        [Fact]
        public void Z6_AnchorSitsAtItsViewportCorner()
        {
            Controls();
            Rect r = Get<Camera>("Interface Camera").pixelRect;
            Vector3 px = Px(At("Corner Anchor"));
            // The anchor projects onto the top-right pixel of the camera's rect, x + width and y +
            // height, since screen y grows upward.
            Assert.Equal(r.x + r.width, px.x, 2);
            Assert.Equal(r.y + r.height, px.y, 2);
            // A screen point's z is the distance from the camera, here 10 units.
            Assert.Equal(10f, px.z, 3);
        }
    }
}
