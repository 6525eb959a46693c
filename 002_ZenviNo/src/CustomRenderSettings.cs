/*
 * Gives one camera its own fog, ambient light, halo and flare settings without changing them for
 * other cameras. Before the camera culls, OnPreCull saves the global RenderSettings values into
 * the s-prefixed fields and writes this component's serialized values in their place. After the
 * camera renders, OnPostRender writes the saved values back. The two callbacks work as a pair
 * within a frame, because the restore writes back whatever the last save stored.
 */
using UnityEngine;

namespace ZenviNo
{
    [RequireComponent(typeof(Camera))]
    public sealed class CustomRenderSettings : MonoBehaviour
    {
        [SerializeField]
        private bool fog = false;
        [SerializeField]
        private FogMode fogMode = FogMode.Linear;
        [SerializeField]
        private Color fogColor = Color.blue;
        [SerializeField]
        private float fogDensity = 0.1f;
        [SerializeField]
        private float fogStartDistance = 10f;
        [SerializeField]
        private float fogEndDistance = 50f;

        [SerializeField]
        private Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1.0f);

        [SerializeField]
        private float haloStrength = 0.2f;
        [SerializeField]
        private float flareStrength = 0.2f;

        /// <summary>
        /// These hold the saved global values. OnPreCull fills them, and they only mean something
        /// until the matching OnPostRender restores them.
        /// </summary>
        private bool sFog;
        private FogMode sFogMode;
        private Color sFogColor;
        private float sFogDensity;
        private float sFogStartDistance;
        private float sFogEndDistance;
        private Color sAmbientLight;
        private float sHaloStrength;
        private float sFlareStrength;

        private void Start()
        {
        }

        private void OnPreCull()
        {
            // When the component is disabled, OnPreCull skips both the save and the swap.
            // OnPostRender checks the same flag, so while the component is disabled neither
            // callback touches RenderSettings.
            if (!this.enabled)
            {
                return;
            }

            sFog = RenderSettings.fog;
            sFogMode = RenderSettings.fogMode;
            sFogColor = RenderSettings.fogColor;
            sFogDensity = RenderSettings.fogDensity;
            sFogStartDistance = RenderSettings.fogStartDistance;
            sFogEndDistance = RenderSettings.fogEndDistance;

            sAmbientLight = RenderSettings.ambientLight;
            sHaloStrength = RenderSettings.haloStrength;
            sFlareStrength = RenderSettings.flareStrength;

            // fogMode chooses whether Unity uses the density or the start and end distances. All
            // of them are written, so the camera's fog state is complete whatever the mode.
            RenderSettings.fog = this.fog;
            RenderSettings.fogMode = this.fogMode;
            RenderSettings.fogColor = this.fogColor;
            RenderSettings.fogDensity = this.fogDensity;
            RenderSettings.fogStartDistance = this.fogStartDistance;
            RenderSettings.fogEndDistance = this.fogEndDistance;

            RenderSettings.ambientLight = this.ambientLight;
            RenderSettings.haloStrength = this.haloStrength;
            RenderSettings.flareStrength = this.flareStrength;
        }

        private void OnPostRender()
        {
            if (!this.enabled)
            {
                return;
            }

            RenderSettings.fog = sFog;
            RenderSettings.fogMode = sFogMode;
            RenderSettings.fogColor = sFogColor;
            RenderSettings.fogDensity = sFogDensity;
            RenderSettings.fogStartDistance = sFogStartDistance;
            RenderSettings.fogEndDistance = sFogEndDistance;
            
            RenderSettings.ambientLight = sAmbientLight;
            RenderSettings.haloStrength = sHaloStrength;
            RenderSettings.flareStrength = sFlareStrength;
        }
    }
}
