using UnityEngine;
using ZenviNo;

namespace Example
{
    /// <summary>The Controls scene's own controller: logs its options and what its controls send it.</summary>
    public class ExampleSceneController : SceneController
    {
        protected override void SetupScene(object[] options)
        {
            Debug.Log("Controls scene set up with options: " + (options == null ? "none" : string.Join(", ", options)));
        }

        private void OnButton(Button sender)
        {
            Debug.Log("Button " + sender.name + " pressed");
        }

        private void OnSlider(SliderThumb sender)
        {
            Debug.Log("Slider " + sender.name + " at " + sender.GetSliderValue().ToString("0.00"));
        }
    }
}
