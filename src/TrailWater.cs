/*
 * Emits physics water particles from this object's position while Emission is on. Each particle is
 * a new GameObject with a trail, a WaterBlob splash effect, a Rigidbody2D pushed by StartForce, a
 * timed Destroy and, optionally, a circle collider. Particles are parented under the "Environment"
 * object when it exists. The emitter is a self-restarting coroutine that keeps ticking while
 * emission is off.
 */
using UnityEngine;
using System.Collections;

public class TrailWater : MonoBehaviour {

	private string _parentName = "Environment";
	private GameObject _parent;

	//Trail
	public Material Trail;

	//Particle
	public string ParticleName = "Particle";
	[HideInInspector]
	public Vector2 StartForce;
	public float GravityScale = 1f;
	public float Mass = 0.1f;
	public float LifeTime = 5f;
	public int EmissionRate = 50;
	public Vector2 ParticleSize = new Vector2(1f, 1f);

	public string SortingLayer = "default";

	//Effects
	public bool UseCollider;
	public GameObject WaterBlobs;
	public float ColliderRadius;

	LineRenderer lr;

	[HideInInspector]
	public bool Emission;

	void Start () {
		StartCoroutine(Emit());
		//Parent
		if (_parentName != null)
		{
			_parent = GameObject.Find(_parentName);
		}
	}

	IEnumerator Emit()
	{
		//If emission is on create new particle
		if(Emission)
		{
			GameObject ParticleObj = new GameObject(ParticleName);
			ParticleObj.layer = 16;

			//Orientation
			ParticleObj.transform.position = transform.position;
			if (_parent != null)
			{
				ParticleObj.transform.parent = _parent.transform;
			}
			ParticleObj.transform.localScale = ParticleSize;

			//Trail Settings
			ParticleObj.AddComponent<TrailRenderer>().material = Trail;
			ParticleObj.GetComponent<TrailRenderer>().autodestruct = true;
			ParticleObj.GetComponent<TrailRenderer>().startWidth = 0.1f;
			ParticleObj.GetComponent<TrailRenderer>().endWidth = 0.1f;
			ParticleObj.GetComponent<TrailRenderer>().time = 0.5f;

			//Effects Settings
			ParticleObj.AddComponent<WaterBlob>().WaterBlobs = WaterBlobs;


			//Physic Settings
			ParticleObj.AddComponent<Rigidbody2D>();
			ParticleObj.GetComponent<Rigidbody2D>().gravityScale = GravityScale;
			ParticleObj.GetComponent<Rigidbody2D>().mass = Mass;
			ParticleObj.AddComponent<Destroy>().Delay = LifeTime;
			ParticleObj.GetComponent<Rigidbody2D>().AddForce(StartForce);

			if (UseCollider)
			{
				// Without a collider the particle gets no collisions, so WaterBlob never spawns a
				// splash.
				ParticleObj.AddComponent<CircleCollider2D>().radius = ColliderRadius;
				ParticleObj.GetComponent<CircleCollider2D>().offset = new Vector2(0, 0);
			}
		}

		//Set the new time delay
		yield return new WaitForSeconds(1f / EmissionRate);
		// Each pass starts the next after 1 / EmissionRate seconds, e.g. 0.02 s for a rate of 50.
		// A rate of 0 makes the float wait infinite and ends the chain.
		StartCoroutine(Emit());
	}
}
