/*
 * Covers the screen, loads sceneToLoad, then uncovers it, drawing a black texture through OnGUI in
 * one of five styles. The Start coroutine keeps the object and the texture alive across the load.
 * It drives guiAmount from 0 to 1 over half the duration, loads the scene, waits two frames, then
 * drives guiAmount from 1 back to 0 over the other half and destroys both. OnGUI reads guiAmount
 * and stage on each GUI event to size the rectangles it draws. Timing uses real time since
 * startup, so Time.timeScale does not affect it.
 */
using UnityEngine;
using System.Collections;

namespace ZenviNo
{
    public sealed class SceneTransition : MonoBehaviour
    {
        [SerializeField]
        private string sceneToLoad;
        [SerializeField]
        private float duration;

        enum SceneTransitionStyle
        {
            Fade,
            DoorsVertical,
            DoorsHorizontal,
            SlideHorizontal,
            SlideVertical
        }

        [SerializeField]
        private SceneTransitionStyle style;

        private Texture2D tex;
        /// <summary>
        /// The fraction of the screen covered, from 0 to 1. The coroutine sets it and OnGUI draws
        /// with it.
        /// </summary>
        private float guiAmount;

        enum TransitionStage
        {
            First,
            Last
        }
        /// <summary>
        /// The slide styles use stage to pick which edge the cover is anchored to: it comes in from
        /// the left or top and leaves toward the right or bottom.
        /// </summary>
        private TransitionStage stage;

        private void Reset()
        {
            sceneToLoad = "Scene";
            duration = 1f;
        }

        private IEnumerator Start()
        {
            // Without DontDestroyOnLoad, loading the scene would destroy this object partway
            // through, and the second half of the transition would never run.
            DontDestroyOnLoad(gameObject);

            tex = new Texture2D(1, 1);
            // The pixel is opaque black. Each style sets GUI.color before drawing, and Fade lowers
            // the alpha to vary the cover.
            tex.SetPixel(0, 0, new Color(0, 0, 0, 1));
            tex.Apply();
            DontDestroyOnLoad(tex);

            stage = TransitionStage.First;

            float halfDuration = duration * 0.5f;
            float startTime = Time.realtimeSinceStartup;
            float elapsed = 0f;

            // Fade In
            while (Time.realtimeSinceStartup - startTime < halfDuration)
            {
                elapsed = Time.realtimeSinceStartup - startTime;
                // Worked example: a duration of 1 gives halfDuration 0.5, so 0.25 s in, guiAmount
                // is 0.5. A duration of 0 or less skips the loop and jumps straight to full cover.
                guiAmount = elapsed / halfDuration;
                yield return null;
            }

            // The last value set in the loop is below 1, so it is set to exactly 1 here.
            guiAmount = 1f;

            yield return null;

            // The two yields after the load let frames pass in the new scene before the fade-out
            // clock starts.
            Application.LoadLevel(sceneToLoad);

            yield return null;
            yield return null;

            stage = TransitionStage.Last;

            // Fade Out
            startTime = Time.realtimeSinceStartup;
            // The fade-out takes a new start time, so time spent loading does not shorten it.
            elapsed = 0f;

            while (Time.realtimeSinceStartup - startTime < halfDuration)
            {
                elapsed = Time.realtimeSinceStartup - startTime;
                guiAmount = 1f - (elapsed / halfDuration);
                yield return null;
            }

            Destroy(gameObject);
            Destroy(tex);

            yield break;
        }

        private void OnGUI()
        {
            if (style == SceneTransitionStyle.DoorsHorizontal)
            {
                // The previous GUI.color is restored so that later OnGUI code is not tinted.
                Color lastColor = GUI.color;
                GUI.color = new Color(0, 0, 0, 1);
                // Two bars, each up to half the screen, grow from opposite edges and meet in the
                // middle when guiAmount is 1. For example, at 1080 px high and guiAmount 0.5, each
                // bar is 270 px tall.
                GUI.DrawTexture(new Rect(0f, 0f, Screen.width, (Screen.height * 0.5f) * guiAmount), tex);
                GUI.DrawTexture(new Rect(0f, Screen.height - (Screen.height * 0.5f) * guiAmount, Screen.width, (Screen.height * 0.5f) * guiAmount), tex);
                GUI.color = lastColor;
            }
            else if (style == SceneTransitionStyle.DoorsVertical)
            {
                Color lastColor = GUI.color;
                GUI.color = new Color(0, 0, 0, 1);
                GUI.DrawTexture(new Rect(0f, 0f, (Screen.width * 0.5f) * guiAmount, Screen.height), tex);
                GUI.DrawTexture(new Rect(Screen.width - (Screen.width * 0.5f) * guiAmount, 0f, (Screen.width * 0.5f) * guiAmount, Screen.height), tex);
                GUI.color = lastColor;
            }
            else if (style == SceneTransitionStyle.SlideHorizontal)
            {
                Color lastColor = GUI.color;
                GUI.color = new Color(0, 0, 0, 1);
                if (stage == TransitionStage.First)
                {
                    GUI.DrawTexture(new Rect(0f, 0f, Screen.width * guiAmount, Screen.height), tex);
                }
                else
                {
                    GUI.DrawTexture(new Rect(Screen.width - Screen.width * guiAmount, 0f, Screen.width * guiAmount, Screen.height), tex);
                }
                GUI.color = lastColor;
            }
            else if (style == SceneTransitionStyle.SlideVertical)
            {
                Color lastColor = GUI.color;
                GUI.color = new Color(0, 0, 0, 1);
                if (stage == TransitionStage.First)
                {
                    GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height * guiAmount), tex);
                }
                else
                {
                    GUI.DrawTexture(new Rect(0f, Screen.height - Screen.height * guiAmount, Screen.width, Screen.height * guiAmount), tex);
                }
                GUI.color = lastColor;
            }
            else if (style == SceneTransitionStyle.Fade)
            {
                Color lastColor = GUI.color;
                GUI.color = new Color(0, 0, 0, guiAmount);
                GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), tex);
                GUI.color = lastColor;
            }
        }
    }
}
