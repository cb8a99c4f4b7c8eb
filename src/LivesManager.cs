/*
 * Keeps a shared lives count, saves it with the refill timer and a timestamp through SavesManager,
 * and tells listeners through LivesChanged. Setting Lives re-arms or clears the timer, saves,
 * fires the event and flushes the saves, in that order. Update counts the timer down. Pausing the
 * app saves state, and resuming reloads it, working lives out from the real time that has passed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Lives are static, so every instance shares one count. Below START_LIVES_COUNT a timer adds one
/// life every LIFE_REFILL_TIME seconds, and LoadData credits time spent away from the saved
/// timestamp.
/// </summary>
public class LivesManager : MonoBehaviour
{
    private const int START_LIVES_COUNT = 10;
    private const int LIFE_REFILL_TIME = 1800; //30 minutes

    private static int _lives;
    public static readonly UnityEvent LivesChanged = new UnityEvent();

    /// <summary>
    /// Holds the last frame delta seen while timeScale was positive, so the refill timer keeps
    /// running when the game is paused with timeScale 0.
    /// </summary>
    private float _lastDeltaTime;

    public int Lives
    {
        get
        {
            return _lives;
        }
        set
        {
            _lives = value;
            CheckForLivesAndTimer();
            SaveData();

            LivesChanged.Invoke();

            SavesManager.SaveAll(false);
        }
    }

    public static float TimeToNextLife
    {
        get;
        private set;
    }

    public static LivesManager Instance
    {
        get;
        private set;
    }


    private void Awake()
    {
        // Detaching from any parent makes this a root object, which DontDestroyOnLoad in Start
        // needs.
        transform.SetParent(null);
    }

    // Use this for initialization
    void Start ()
    {
        DontDestroyOnLoad(gameObject);
        
        // Instance points at whichever object ran Start last.
        Instance = this;

        LoadData();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Time.timeScale > 0)
        {
            _lastDeltaTime = Time.deltaTime;
        }

        if (TimeToNextLife > 0 && _lives < START_LIVES_COUNT)
        {
            TimeToNextLife -= _lastDeltaTime;
            if (TimeToNextLife <= 0)
            {
                // This goes through the setter, which restarts the timer at LIFE_REFILL_TIME while
                // still below the cap.
                Lives++;
            }
        }
    }

    void SaveData()
    {
        SavesManager.SetInt("lastLives", _lives);
        // The timer is cut to whole seconds, so up to a second of progress can be lost across a
        // save and load.
        SavesManager.SetInt("lastTimerTime", (int)TimeToNextLife);
        SavesManager.SetInt("lastSaveTime", DateTimeUtils.GetCurrentTime());
    }

    public void LoadData()
    {
        int lastLives = SavesManager.GetInt("lastLives", 0);
        int lastSaveTime = SavesManager.GetInt("lastSaveTime", 0);
        int lastTimerTime = SavesManager.GetInt("lastTimerTime", 0);
        // Full lives need no timer; the branches below that leave fewer set it again.
        TimeToNextLife = 0;

        // All three keys still at their zero defaults is treated as a first run, so the player
        // starts with full lives.
        if (lastLives == 0 && lastSaveTime == 0 && lastTimerTime == 0)
        {
            _lives = START_LIVES_COUNT;
        }
        else
        {
            if (lastLives < START_LIVES_COUNT)
            {
                int realElapsedTime = DateTimeUtils.GetCurrentTime() - lastSaveTime;

                // Example: 7 lives saved with 600 s left and 4000 s away; 4000 >= 600 gives 8
                // lives with 3400 s left; 3400 / 1800 adds 1 for 9, and the timer becomes 1800 -
                // 1600 = 200.
                if (realElapsedTime >= lastTimerTime)
                {
                    realElapsedTime -= lastTimerTime;
                    lastLives++;

                    if (lastLives < START_LIVES_COUNT)
                    {
                        if (realElapsedTime < LIFE_REFILL_TIME)
                        {
                            TimeToNextLife = LIFE_REFILL_TIME - realElapsedTime;
                            _lives = lastLives;
                        }
                        else
                        {
                            int livesToAdd = realElapsedTime / LIFE_REFILL_TIME;
                            if (livesToAdd + lastLives < START_LIVES_COUNT)
                            {
                                _lives = livesToAdd + lastLives;
                                TimeToNextLife = LIFE_REFILL_TIME - realElapsedTime % LIFE_REFILL_TIME;
                            }
                            else
                            {
                                _lives = START_LIVES_COUNT;
                            }
                        }
                    }
                    else
                    {
                        _lives = START_LIVES_COUNT;
                    }
                }
                else
                {
                    // Less time has passed than the saved timer needed, so the count stays the
                    // same and the timer resumes with the difference.
                    lastTimerTime -= realElapsedTime;

                    TimeToNextLife = lastTimerTime;
                    _lives = lastLives;
                }
            }
            else
            {
                // At or above the cap, the saved count is kept as it is and the timer stays at
                // zero.
                _lives = lastLives;
            }
        }
    }

    void CheckForLivesAndTimer()
    {
        if (_lives < START_LIVES_COUNT)
        {
            if (TimeToNextLife <= 0)
            {
                // A timer that is already running is left alone, so losing a life during a
                // countdown does not restart it.
                TimeToNextLife = LIFE_REFILL_TIME;
            }
        }
        else
        {
            TimeToNextLife = 0;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            SaveData();
            SavesManager.SaveAll(false);
        }
        else
        {
            LoadData();
        }
    }
}
