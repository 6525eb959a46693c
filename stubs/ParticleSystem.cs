// Stand-in for Unity's ParticleSystem (engine stand-in; simulates particles without drawing them, see README).
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position, velocity;
            public Color color;
            public float size, remainingLifetime, startLifetime;
        }

        public float startLifetime = 5f, startSpeed = 5f, startSize = 1f, emissionRate = 10f;
        public bool enableEmission = true;
        public int maxParticles = 1000;
        public float time;
        private bool playing = true; // play on awake
        private float emitDebt;
        // Positions are in the system's local space.
        private List<Particle> particles = new List<Particle>();

        public bool isPlaying => playing;
        public int particleCount => particles.Count;

        public int GetParticles(Particle[] particles)
        {
            int n = Mathf.Min(particles.Length, this.particles.Count);
            this.particles.CopyTo(0, particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            this.particles.Clear();
            for (int i = 0; i < size && i < particles.Length; i++) this.particles.Add(particles[i]);
        }

        public void Play()
        {
            if (playing) return;
            playing = true; time = 0f; emitDebt = 0f;
        }

        // Stops emitting; particles already alive live out their lifetime.
        public void Stop() { playing = false; }

        /// <summary>
        /// Particles start at the system's origin and head in random directions; Unity's default
        /// shape emits them through a cone instead.
        /// </summary>
        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < maxParticles; i++)
                particles.Add(new Particle
                {
                    position = Vector3.zero,
                    velocity = Random.onUnitSphere * startSpeed,
                    color = new Color(1f, 1f, 1f, 1f),
                    size = startSize,
                    remainingLifetime = startLifetime,
                    startLifetime = startLifetime,
                });
        }

        internal override void Tick(float deltaTime)
        {
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle p = particles[i];
                p.remainingLifetime -= deltaTime;
                if (p.remainingLifetime <= 0f) { particles.RemoveAt(i); continue; }
                p.position += p.velocity * deltaTime;
                particles[i] = p;
            }
            if (!playing) return;
            // Time keeps growing here; Unity wraps it by the system's duration when looping.
            time += deltaTime;
            if (!enableEmission) return;
            emitDebt += emissionRate * deltaTime;
            int n = (int)emitDebt;
            emitDebt -= n;
            Emit(n);
        }

        public override string ToString() =>
            $"ParticleSystem {particles.Count} particles " + (!playing ? "stopped" : enableEmission ? "emitting" : "playing");
    }
}
