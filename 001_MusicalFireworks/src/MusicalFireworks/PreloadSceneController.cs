/*
 * On Awake, caps the frame rate at 60 and loads the scene named "Action".
 */
using UnityEngine;
using ZenviNo;
using Stores;
using UnityEngine.UI;

namespace MusicalFireworks
{
    public class PreloadSceneController : MonoBehaviour
    {



        // Use this for initialization
        void Awake()
        {
            Application.targetFrameRate = 60;

            Application.LoadLevel("Action");
        }
    }
}
