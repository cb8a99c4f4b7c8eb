/*
 * Drives the running King. Update accelerates and moves the body, feeds achievement progress and
 * flags deadly falls, and touching level geometry starts a short Stun. Finish tweens the King to
 * the exit door, and KillPlayer ends the run with effects chosen by cause. Static LevelController
 * flags gate movement, stunning, finishing and death. DieOnLanding is set here and read by
 * PlayerFallController, which calls KillPlayer.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DevToDev;

public class PlayerController : MonoBehaviour
{
	public bool Slowed;

	public GameObject King;

	public float Speed = 2f;
	public float SpeedFactor = 1;
	public int AccelerationFactor = 10;
	public float MaxSpeed = 10f;

	private GameObject[] _jumpSounds;

	public Crowd Crowd;

	public bool DieOnLanding;

	private Animator _anim;
	public GameObject ImpactParticle;

	private bool _stunned;

	public LevelController LvlController;

	private string playerId;

	private bool _jumpSoundReady = true;
	private bool _fallSoundReady = true;

	private GameObject _impactSound;

	private float _achievementDistance;
	public bool CrowdAchievement;
	private void Start()
	{
		// Applies Beldedor's in-game time scale, which also scales every WaitForSeconds delay
		// below.
		Time.timeScale = Beldedor.InGameTimeScale;

		_jumpSounds = new GameObject[2];
		_jumpSounds[0] = Resources.Load<GameObject>(SoundData.GameKingJump0);
		_jumpSounds[1] = Resources.Load<GameObject>(SoundData.GameKingJump1);

		_impactSound = Resources.Load<GameObject>(SoundData.GameKingImpact);

		_anim = King.GetComponent<Animator>();
	}

	private void Update()
	{
		if (LevelController.KingAlive && LevelController.IsPlaying)
		{
			// Awards progress 2 by 10 per 10 units run: at x 10.3 it fires and re-bases there, so
			// the next award needs x 20.3.
			if (transform.position.x - _achievementDistance >= 10f)
			{
				AchievementController.AddProgress(2, 10);
				_achievementDistance = transform.position.x;
			}

			// Adds progress on every frame the King is above y 6, not once per climb.
			if (transform.position.y > 6)
			{
				AchievementController.AddProgress(5, 1);
			}
			// Speed grows by 1/AccelerationFactor per second; with the defaults it rises 0.1 per
			// second, going from 2 to 10 in about 80 seconds.
			if (Speed < MaxSpeed)
			{
				Speed += Time.deltaTime / AccelerationFactor;
			}

			// While stunned, horizontal velocity is left alone so Stun's backward push takes
			// effect.
			if (!_stunned)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(Speed * SpeedFactor, GetComponent<Rigidbody2D>().velocity.y);
			}
				
			
			// Speed 2 with SpeedFactor 1 gives animation rate 1; speed 10 gives 5.
			_anim.speed = Speed / 2 * SpeedFactor;
			_anim.SetBool("Falling", (GetComponent<Rigidbody2D>().velocity.y < -1));

			// A downward speed beyond 7 marks the fall fatal; the kill happens on landing.
			if (GetComponent<Rigidbody2D>().velocity.y < -7)
			{
				DieOnLanding = true;
			}

			if (GetComponent<Rigidbody2D>().velocity.y < 0.2f)
				{
					_jumpSoundReady = true;
				}
				
			// Falling below y -4 kills; KingAlive then turns false and this block stops.
			if (transform.position.y < -4)
			{
				KillPlayer("Fall");
			}
		}
	}

	/// <summary>
	/// Knocks the King back for 0.5 seconds with sound, particles and a leftward force of 20.
	/// _stunned is set before the first yield, so the next trigger step already sees it and starts
	/// no second Stun.
	/// </summary>
	public IEnumerator Stun()
	{
		AchievementController.AddProgress(4, 1);
		Instantiate(_impactSound, transform.position, transform.rotation);
		_stunned = true;
		Instantiate(ImpactParticle, transform.position + new Vector3(0.5f, 0.2f), transform.rotation);
		GetComponent<Rigidbody2D>().AddForce(new Vector2(-20, 0));
		yield return new WaitForSeconds(0.5f);
		_stunned = false;
	}

	/// <summary>
	/// The body runs only while IsPlaying and clears that flag, so later calls do nothing. It stops
	/// the camera, awards achievements by level name, and tweens the King. After 0.75 seconds it
	/// calls LvlController.Finish.
	/// </summary>
	public IEnumerator Finish(Transform door)
	{
		if (LevelController.IsPlaying)
		{
			GameObject.Find("Camera").GetComponent<GameCamera>().LevelFinished = true;

			if (GameController.LoadLevelName == "1-5")
			{
				AchievementController.AddProgress(0, 1);
			}

			if (GameController.LoadLevelName == "1-" + GameController.SeasonLevels[0])
			{
				AchievementController.AddProgress(6, 1);
			}
			if (GameController.LoadLevelName == "2-" + GameController.SeasonLevels[1])
			{
				AchievementController.AddProgress(9, 1);
			}
			if (CrowdAchievement)
			{
				AchievementController.AddProgress(3, 1);
			}

			// Vertical move is relative: a King at y 1 with the door at y 2 rises 0.5.
			iTween.MoveBy(gameObject, iTween.Hash("x", 6f, "y", door.position.y - 0.5f - transform.position.y, "time", 0.5f, "easetype", "linear"));

			LevelController.IsPlaying = false;
			// Kinematic keeps gravity and collisions from fighting the tween.
			GetComponent<Rigidbody2D>().isKinematic = true;
			Crowd.Stopped = true;
			yield return new WaitForSeconds(0.75f);
			LvlController.Finish();
		}
		
	}

	/// <summary>
	/// Touching level or EnvironmentC colliders stuns only during live, unpaused play.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "Level" || col.tag == "EnvironmentC")
		{
			if(!_stunned)
			{
				if (LevelController.KingAlive && LevelController.IsPlaying && !LevelController.Paused)
				{
					StartCoroutine(Stun());
				}
			}
		}
	}

	/// <summary>
	/// Plays one of the two jump sounds at random after 0.1 seconds and holds _jumpSoundReady false
	/// for 0.35 seconds; Update may reset it sooner.
	/// </summary>
	private IEnumerator JumpSound()
	{
		_jumpSoundReady = false;
		yield return new WaitForSeconds(0.1f);
		Instantiate(_jumpSounds[Random.Range(0, _jumpSounds.Length)]);
		yield return new WaitForSeconds(0.25f);
		_jumpSoundReady = true;
	}

	/// <summary>
	/// Acts only while IsPlaying. Every case stops the crowd, and an unknown type still stops the
	/// body, marks the King dead and calls LostGame, without effects.
	/// </summary>
	public void KillPlayer(string type)
	{
		if (LevelController.IsPlaying)
		{
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			LevelController.KingAlive = false;

			// Clears the camera's SmoothDamp velocity; following stops once KingAlive is false.
			GameObject.Find("Camera").GetComponent<GameCamera>().Velocity = Vector3.zero;

			switch (type)
			{
				case "Fire":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathFire), transform.position, transform.rotation);
					_anim.SetBool("Death_Fire", true);
					Crowd.Stopped = true;
					break;
				case "Fall":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathFall), transform.position, transform.rotation);
					_anim.SetBool("Death_Fall", true);
					Crowd.Stopped = true;
					Instantiate(Resources.Load("Particles/CoinBurst"), transform.position, transform.rotation);
					Instantiate(Resources.Load("Particles/Impact"), transform.position, transform.rotation);
					break;
				case "Spikes":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathSpikes), transform.position, transform.rotation);
					// Spike deaths slide the King model 0.2 back and 0.05 down over 0.5 seconds.
					iTween.MoveBy(King, iTween.Hash("x", -0.2, "y", -0.05, "easeType", "linear", "time", 0.5));
					_anim.SetBool("Death_Fall", true);
					Crowd.Stopped = true;
					Instantiate(Resources.Load("Particles/CoinBurst"), transform.position, transform.rotation);
					break;
				case "WoodSpikes":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathWoodSpikes), transform.position, transform.rotation);
					iTween.MoveBy(King, iTween.Hash("x", -0.2, "y", -0.05, "easeType", "linear", "time", 0.5));
					_anim.SetBool("Death_Fall", true);
					Crowd.Stopped = true;
					Instantiate(Resources.Load("Particles/CoinBurst"), transform.position, transform.rotation);
					break;
				case "BearTrap":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathBeartrap), transform.position, transform.rotation);
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDropCoins), transform.position, transform.rotation);
					GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
					Crowd.Stopped = true;
					_anim.SetBool("Death_LostGold", true);
					Instantiate(Resources.Load("Particles/Impact"), transform.position + new Vector3(0.2f, 0.4f), transform.rotation);
					Instantiate(Resources.Load("Particles/CoinBurst"), transform.position, transform.rotation);
					break;
				case "Pendulum":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathPendulum), transform.position, transform.rotation);
					GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
					Crowd.Stopped = true;
					_anim.SetBool("Death_LostGold", true);
					Instantiate(Resources.Load("Particles/Impact"), transform.position + new Vector3(0.2f, 0.4f), transform.rotation);
					Instantiate(Resources.Load("Particles/CoinBurst"), transform.position, transform.rotation);
					break;
				case "Death":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathDeath), transform.position, transform.rotation);
					GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
					Crowd.Stopped = true;
					_anim.SetBool("Death_LostGold", true);
					Instantiate(Resources.Load("Particles/Impact"), transform.position + new Vector3(0.2f, 0.4f), transform.rotation);
					Instantiate(Resources.Load("Particles/CoinBurst"), transform.position, transform.rotation);
					break;
				case "Saw":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathSaw), transform.position, transform.rotation);
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDropCoins), transform.position, transform.rotation);
					GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
					Crowd.Stopped = true;
					_anim.SetBool("Death_LostGold", true);
					Instantiate(Resources.Load("Particles/Impact"), transform.position + new Vector3(0.2f, 0.4f), transform.rotation);
					Instantiate(Resources.Load("Particles/CoinBurst"), transform.position, transform.rotation);
					break;
				case "Water":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathWater), transform.position, transform.rotation);
					GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
					Crowd.Stopped = true;
					// Water and Acid sink the model 0.25 and add achievement progress 7 or 8.
					iTween.MoveBy(King, iTween.Hash("y", -0.25, "easeType", "linear", "time", 0.5));
					_anim.SetBool("Death_Water", true);
					Instantiate(Resources.Load("Particles/WaterBlobs"), transform.position, transform.rotation);
					AchievementController.AddProgress(7, 1);
					break;
				case "Acid":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathAcid), transform.position, transform.rotation);
					GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
					Crowd.Stopped = true;
					iTween.MoveBy(King, iTween.Hash("y", -0.25, "easeType", "linear", "time", 0.5));
					_anim.SetBool("Death_Water", true);
					Instantiate(Resources.Load("Particles/AcidBlobs"), transform.position, transform.rotation);
					AchievementController.AddProgress(8, 1);
					break;
				case "Crowd":
					Instantiate(Resources.Load<GameObject>(SoundData.GameKingDeathCrowd), transform.position, transform.rotation);
					GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
					Crowd.Stopped = true;
					break;
			}

			LvlController.LostGame();
		}
	}
}
