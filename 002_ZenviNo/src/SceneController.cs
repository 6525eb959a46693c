/*
 * Base class for per-scene setup. Options stored with SetSceneControllerOptions before a scene
 * loads are passed to SetupScene in the registering controller's Awake, then cleared. While one
 * controller is registered, any later one logs an error and skips setup.
 */
using UnityEngine;

namespace ZenviNo
{
    public abstract class SceneController : MonoBehaviour
    {
        private static object[] initializationOptions;
        private static SceneController sharedController;

        public static void SetSceneControllerOptions(params object[] newOptions)
        {
            initializationOptions = newOptions;
        }

        private void Awake()
        {
            if (sharedController != null)
            {
                Debug.LogError("No more than one Scene Controller allowed at a time.");
                return;
            }
            
            sharedController = this;
            this.SetupScene(initializationOptions);
            initializationOptions = null;
        }

        protected abstract void SetupScene(object[] options);
    }
}
