using UnityEngine;

namespace Example
{
    /// <summary>
    /// What a scene file wires a UI button, toggle or slider to: a message to the scene's controller, with
    /// the button as sender, a fixed number, or the toggle's or slider's value.
    /// </summary>
    public class UIAction : MonoBehaviour
    {
        public GameObject target;
        public string message;
        public string releaseMessage;
        public bool passSender;
        public bool hasArgument;
        public int argument;

        public void Press(string value)
        {
            if (value == "on" || value == "off")
                target.SendMessage(message, value == "on");
            else if (value != null)
            {
                float number = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                var slider = GetComponent<UnityEngine.UI.Slider>();
                if (slider != null) slider.value = number;
                target.SendMessage(message, number);
            }
            else if (passSender)
                target.SendMessage(message, gameObject);
            else if (hasArgument)
                target.SendMessage(message, argument);
            else
                target.SendMessage(message);
        }

        public void Release()
        {
            target.SendMessage(releaseMessage);
        }
    }
}
