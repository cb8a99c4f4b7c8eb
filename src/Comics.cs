/*
 * Plays a timed five-slide cutscene, then hands over to NextView. OnEnable hides every slide and
 * the skip button, plays this object's audio, saves the CampaignComicsViewed flag and silences
 * MainMusic by setting its pitch to 0, which OnDisable sets back to 1. Animate shows each slide
 * with alpha and position tweens, waits, fades it out and moves on. A press only reveals
 * SkipButton.
 */
using System.Collections;
using UnityEngine;

public class Comics : MonoBehaviour
{
    private TweenPosition _slideTweenPosition;
    private TweenAlpha _slideTweenAlpha;
    
    public AudioSource MainMusic;
    public GameObject NextView;
    public GameObject[] Slides;
    public GameObject SkipButton;
    public GameObject[] King5;

    private void OnEnable()
    {
        SkipButton.SetActive(false);
        foreach (var s in Slides)
        {
            s.SetActive(false);
        }
        GetComponent<AudioSource>().Play();
        // The flag is saved at the start, so leaving partway through still counts as viewed.
        SavesManager.SetInt("CampaignComicsViewed", 1);
        MainMusic.pitch = 0f;
        StartCoroutine(Animate());
    }
    private void OnDisable()
    {
        MainMusic.pitch = 1f;
        StopCoroutine("Animate");
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SkipButton.SetActive(true);
        }
    }

    private IEnumerator Animate()
    {
        

        // At normal time scale the sequence lasts about 42 seconds: 6 + 1 + 6.5 + 1 + 6 + 1 + 9 +
        // 1 + 9, plus 0.54 for the flashes, plus 1.
        Slides[0].SetActive(true);
        _slideTweenAlpha = Slides[0].GetComponent<TweenAlpha>();
        _slideTweenPosition = Slides[0].GetComponent<TweenPosition>();

        _slideTweenPosition.from = new Vector3(300, 0, 0);
        _slideTweenPosition.to = new Vector3(0, 0, 0);
        _slideTweenPosition.ResetToBeginning();
        _slideTweenPosition.PlayForward();

        // Alpha 1 to 1 holds the first slide fully visible instead of fading it in, and resets any
        // alpha an earlier run left behind.
        _slideTweenAlpha.from = 1;
        _slideTweenAlpha.to = 1;
        _slideTweenAlpha.ResetToBeginning();
        _slideTweenAlpha.PlayForward();

        yield return new WaitForSeconds(6);

        _slideTweenAlpha.from = 1;
        _slideTweenAlpha.to = 0;

        _slideTweenAlpha.ResetToBeginning();
        _slideTweenAlpha.PlayForward();

        // Each one-second wait lets the fade-out run before the next slide appears. Faded slides
        // stay active at alpha 0.
        yield return new WaitForSeconds(1);

        Slides[1].SetActive(true);
        _slideTweenPosition = Slides[1].GetComponent<TweenPosition>();
        _slideTweenAlpha = Slides[1].GetComponent<TweenAlpha>();

        _slideTweenAlpha.from = 0;
        _slideTweenAlpha.to = 1;

        _slideTweenAlpha.ResetToBeginning();
        _slideTweenAlpha.PlayForward();

        _slideTweenPosition.from = new Vector3(0, 0, 0);
        _slideTweenPosition.to = new Vector3(-600, 0, 0);

        _slideTweenPosition.ResetToBeginning();
        _slideTweenPosition.PlayForward();

        yield return new WaitForSeconds(6.5f);

        _slideTweenAlpha.from = 1;
        _slideTweenAlpha.to = 0;

        _slideTweenAlpha.ResetToBeginning();
        _slideTweenAlpha.PlayForward();

        yield return new WaitForSeconds(1);

        Slides[2].SetActive(true);
        _slideTweenAlpha = Slides[2].GetComponent<TweenAlpha>();

        _slideTweenAlpha.from = 0;
        _slideTweenAlpha.to = 1;

        _slideTweenAlpha.ResetToBeginning();
        _slideTweenAlpha.PlayForward();

        _slideTweenPosition = Slides[2].GetComponent<TweenPosition>();

        _slideTweenPosition.from = new Vector3(300, 0, 0);
        _slideTweenPosition.to = new Vector3(0, 0, 0);

        _slideTweenPosition.ResetToBeginning();
        _slideTweenPosition.PlayForward();

        yield return new WaitForSeconds(6f);

        _slideTweenAlpha.from = 1;
        _slideTweenAlpha.to = 0;

        _slideTweenAlpha.ResetToBeginning();
        _slideTweenAlpha.PlayForward();

        yield return new WaitForSeconds(1);

        Slides[3].SetActive(true);
        _slideTweenAlpha = Slides[3].GetComponent<TweenAlpha>();

        _slideTweenAlpha.from = 0;
        _slideTweenAlpha.to = 1;

        _slideTweenAlpha.ResetToBeginning();
        _slideTweenAlpha.PlayForward();

        _slideTweenPosition = Slides[3].GetComponent<TweenPosition>();

        // Slides 3 and 4 pan further (90 to -1500 and 450 to -750) and hold for 9 s each.
        _slideTweenPosition.from = new Vector3(90, 0, 0);
        _slideTweenPosition.to = new Vector3(-1500, 0, 0);

        _slideTweenPosition.ResetToBeginning();
        _slideTweenPosition.PlayForward();

        yield return new WaitForSeconds(9);

        _slideTweenAlpha.from = 1;
        _slideTweenAlpha.to = 0;

        _slideTweenAlpha.ResetToBeginning();
        _slideTweenAlpha.PlayForward();

        yield return new WaitForSeconds(1);

        Slides[4].SetActive(true);
        _slideTweenAlpha = Slides[4].GetComponent<TweenAlpha>();

        _slideTweenAlpha.from = 0;
        _slideTweenAlpha.to = 1;

        _slideTweenAlpha.ResetToBeginning();
        _slideTweenAlpha.PlayForward();

        _slideTweenPosition = Slides[4].GetComponent<TweenPosition>();

        _slideTweenPosition.from = new Vector3(450, 0, 0);
        _slideTweenPosition.to = new Vector3(-750, 0, 0);

        _slideTweenPosition.ResetToBeginning();
        _slideTweenPosition.PlayForward();

        // The last slide is not faded out. The King5 objects flash on top of it in the order 1 on,
        // 2 on, 2 off, 1 off.
        yield return new WaitForSeconds(9);

        yield return new WaitForSeconds(.08f);
        King5[1].SetActive(true);
        yield return new WaitForSeconds(.08f);
        King5[2].SetActive(true);
        yield return new WaitForSeconds(.3f);
        King5[2].SetActive(false);
        yield return new WaitForSeconds(.08f);
        King5[1].SetActive(false);
        

        yield return new WaitForSeconds(1);

        NextView.SetActive(true);
        // Deactivating this object runs OnDisable, which restores MainMusic's pitch.
        gameObject.SetActive(false);
    }
}
