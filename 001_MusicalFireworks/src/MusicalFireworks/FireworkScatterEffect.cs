/*
 * Once the attached particle system's playback time passes scatterTime, gives each live particle a
 * random velocity; Awake caches the system and Update checks the time and applies it.
 */
using UnityEngine;

namespace MusicalFireworks
{
    [RequireComponent(typeof(ParticleSystem))]
    public class FireworkScatterEffect : MonoBehaviour
    {
		private ParticleSystem particleSystem;
		/// <summary>
		/// Set when the scatter runs and never cleared, so the scatter happens only once.
		/// </summary>
		private bool didScatter;


		public float scatterVelocity = 2f;
		public float scatterTime = 2f;

		private void Awake()
		{
			particleSystem = GetComponent<ParticleSystem>();
		}

        // Update is called once per frame
        private void Update()
        {
			if( !didScatter && particleSystem.time > scatterTime)
			{
				// Scatter time
				ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSystem.particleCount];
				particleSystem.GetParticles(particles);
				didScatter = true;

				// Rearrange particles
				for(int i = 0; i < particles.Length; i++)
				{
					// insideUnitSphere has length at most 1, so speeds range from 0 to
					// scatterVelocity (up to 2 by default).
					particles[i].velocity = Random.insideUnitSphere * scatterVelocity;
				}

				// Set particles
				particleSystem.SetParticles(particles, particles.Length);
			}
        }
    }
}
