/*
 * Turns a texture into a burst: one particle per pixel, laid on a grid of 0.001 units per pixel,
 * colored by that pixel and flying out from the image center with speed proportional to its
 * distance.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class ParticleTexture : MonoBehaviour 
{
	[SerializeField] private float size = 0.1f;
	[SerializeField] private float speed = 10.0f;
	[SerializeField] private Texture2D source;
	[SerializeField] private float velocityDirectionRand = 10.0f;
	[SerializeField] private bool velocityRandomization = false;

	private ParticleSystem particleSystem;
	
	// Use this for initialization
	void Start () 
	{
		// The source must be readable for GetPixels; pixels come row by row from the bottom, so
		// index y * width + x is pixel (x, y).
		particleSystem = GetComponent<ParticleSystem>();
		
		Color[] pix = source.GetPixels();
		ParticleSystem.Particle[] particleArray = new ParticleSystem.Particle[pix.Length];
		
		// texture origin in center
		Vector3 sourceCenter = new Vector3 ( source.width*0.5f , source.height*0.5f, 0.0f ) * 0.001f;
		
		// create particles
		for ( int y=0; y < source.height; y++ )
		{
			for ( int x=0; x < source.width; x++ )
			{
				Color color = pix[ y*source.width + x ];   

				ParticleSystem.Particle particle = new ParticleSystem.Particle();
				
				particle.color = color;
				particle.position = new Vector3( x, y, 0.0f ) * 0.001f; // local space just like its parent transform
				particle.size = size;

				// increase particles lifetime
				float lifetime = color.a < 0.1f ? 0.1f : particleSystem.startLifetime;
				
				// Nearly transparent pixels (alpha under 0.1) live 0.1 s, all others the system's
				// start lifetime.
				particle.remainingLifetime = lifetime;
				particle.startLifetime = lifetime;
				
				// For pixel (30, 20) of a 64x64 texture the position is (0.03, 0.02) and the
				// center (0.032, 0.032), so vel is (-0.002, -0.012, 0); speed 10 gives (-0.02,
				// -0.12) before randomization.
				Vector3 vel = particle.position - sourceCenter;
				// Each axis turns by a random angle of up to velocityDirectionRand degrees either
				// way.
				vel = Quaternion.Euler(Random.Range(-velocityDirectionRand, velocityDirectionRand), Random.Range(-velocityDirectionRand, velocityDirectionRand), Random.Range(-velocityDirectionRand, velocityDirectionRand))*vel;
				
				if ( velocityRandomization )
				{
					particle.velocity = vel * speed * Random.Range(0.95f, 1.05f) + Vector3.forward*Random.Range(-1.0f, 1.0f) * 0.2f;
				}
				else
				{
					particle.velocity = vel * speed;
				}
				
				particleArray[ y*source.width + x ] = particle;
			}
		}
		
		// send particles to particle system
		particleSystem.SetParticles( particleArray, particleArray.Length );
	}	
}
