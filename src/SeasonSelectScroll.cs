/*
 * Runs the season picker. A vertical drag of more than 10 pixels moves the selection one season
 * within the unlocked range. Each move tweens the camera and the king to child transforms named
 * after the season number and saves the choice. On enable, the picker sets the music volume,
 * unlocks seasons from completion counts, hides clouds over unlocked seasons and restores the
 * saved selection. Escape returns to the main menu. LeaderboardElementsScroll sets ScrollBlocked
 * during its own drags, and CanScroll stays false for 1.5 seconds after each move.
 */
using UnityEngine;
using System.Collections;

public class SeasonSelectScroll : MonoBehaviour
{
	public int SeasonsUnlocked = 1;
	public GameObject MainMenuView;
	public ContainerRopeAnimator ContainerRopeAnimator;
	public bool CanScroll = true;
	
	public TweenPosition CameraTweenPosition;
	public TweenPosition KingTweenPosition;
	
	public Transform CameraPositions;
	public Transform KingPositions;

	public GameObject[] Clouds;

	public int SelectedSeason;

	private float _startMouseY;
	private bool _isScrolling;
    
	public bool SurvivalMode;
	public bool ScrollBlocked;


	private GameObject _elevatorMoveSound;

	public AudioSource MainMusic;

	private void Start () 
    {
        _elevatorMoveSound = Resources.Load<GameObject>(SoundData.UISeasonSelectElevator);
	}

    private void OnDisable()
    {
        MainMusic.volume = 1;
    }

    private void OnEnable()
    {
        MainMusic.volume = SurvivalMode ? 0 : 0.25f;

        // A complete Season 1 unlocks 2 seasons in story mode but keeps 1 in survival. A complete
        // Season 2 unlocks 2 in either mode. Nothing resets SeasonsUnlocked here, so an earlier
        // value stays.
        if(GameController.S1LevelsCompleted==GameController.SeasonLevels[0])
            SeasonsUnlocked = SurvivalMode ? 1 : 2;

		if(GameController.S2LevelsCompleted==GameController.SeasonLevels[1])
			SeasonsUnlocked = 2;

		// Cloud i covers season i+2; for example, two unlocked seasons hide only Clouds[0].
		for (var i = 0; i < SeasonsUnlocked-1; i++)
		{
			Clouds[i].SetActive(false);
		}

		CanScroll = true;
	    _isScrolling = false;

		if(!SurvivalMode)
		{
			SelectedSeason = SavesManager.GetInt("MenuSelectedSeason",1);

			ArenaPlug.TrackPageView("runningking/main_menu/survival");
		}

		if(SurvivalMode)
		{
			SelectedSeason = SavesManager.GetInt("MenuSelectedSurvivalSeason",1);		
		}

		// Snaps straight to the restored season without tweening.
		CameraTweenPosition.transform.localPosition = CameraPositions.Find(SelectedSeason.ToString()).localPosition;
		KingTweenPosition.transform.localPosition = KingPositions.Find(SelectedSeason.ToString()).localPosition;
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MainMenuView.SetActive(true);
			
			gameObject.SetActive(false);
		}

	    if (Input.GetMouseButtonUp(0))
	    {
	        _isScrolling = false;
	    }

	    if (Input.GetMouseButtonDown(0))
	    {
            _startMouseY = Input.mousePosition.y;
	        _isScrolling = true;
	    }

	    if (_isScrolling && CanScroll && !ScrollBlocked)
	    {
            // If the press y minus the current y is over 10, the selection moves to the previous
            // season. For example, dragging down from 400 to 385 gives 15 and direction -1.
            if (_startMouseY - Input.mousePosition.y > 10)
	        {
	            StartCoroutine(Move(-1));
	        }
            else if (_startMouseY - Input.mousePosition.y < -10)
	        {
	            StartCoroutine(Move(+1));
	        }
	    }
	}

	IEnumerator Move(int direction)
	{
	    // Resetting the reference means a further move needs another 10 pixels of drag, even when
	    // the clamp leaves the season unchanged.
	    _startMouseY = Input.mousePosition.y;

        int targetSeason = SelectedSeason + direction;
	    
        // At either end the clamp returns the current season, so nothing plays or saves.
        targetSeason = Mathf.Clamp(targetSeason,1,SeasonsUnlocked);

	    if (targetSeason != SelectedSeason)
	    {
	        CanScroll = false;

			Instantiate(_elevatorMoveSound);

	        SelectedSeason = targetSeason;
	        CameraTweenPosition.SetStartToCurrentValue();
	        CameraTweenPosition.to = CameraPositions.Find(targetSeason.ToString()).localPosition;
	        CameraTweenPosition.ResetToBeginning();
	        CameraTweenPosition.PlayForward();

	        KingTweenPosition.SetStartToCurrentValue();
	        KingTweenPosition.to = KingPositions.Find(targetSeason.ToString()).localPosition;
	        KingTweenPosition.ResetToBeginning();
	        KingTweenPosition.PlayForward();

            StartCoroutine(ContainerRopeAnimator.Animate());

			// Each mode has its own key, so story and survival each remember their own season.
			SavesManager.SetInt(SurvivalMode ? "MenuSelectedSurvivalSeason" : "MenuSelectedSeason",SelectedSeason);
	        yield return new WaitForSeconds(1.5f);

            CanScroll = true;
	    }
	}
}
