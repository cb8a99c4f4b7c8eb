/*
 * Plays a loading screen. Value rises by 0.5 per second up to 1, moving the king, widening the
 * gold bar's clip and driving both animators. Once Value passes 0.99, a stamp sequence plays with
 * a particle and a camera shake. Separately, the next scene loads five seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class MenuLoadScreen : MonoBehaviour
{
	public float Value;
	
	public Animator KingAnimator;
	public Animator CowAnimator;
	public Animator StampAnimator;
	
	public Transform King;
	
	public UIPanel GoldBarView;
	
	public GameObject StampParticle;

    private bool _stamp;
	
	void Start () 
	{
	    StartCoroutine(NextScene());
	}

    void Update()
    {
        // Dividing by 2 makes Value reach 1 after two seconds. For example, at one second the king
        // is at x 272.5 and the clip is 528 wide.
        Value += Time.deltaTime / 2f;

        Value = Mathf.Clamp(Value, 0, 1f);

        King.localPosition = new Vector3(20f + 505f * Value, 0);

        GoldBarView.clipRange = new Vector4(0, 0, 1f + 1054f * Value, 50f);

        KingAnimator.SetFloat("Value", Value);

        CowAnimator.SetFloat("Value", Value);

        // Stamp sets _stamp before its first yield, so the sequence starts only once.
        if (!_stamp&&Value>0.99f)
        {
            StartCoroutine(Stamp());
        }
    }
    private IEnumerator Stamp()
    {

        _stamp = true;
        yield return new WaitForSeconds(1f);
        StampAnimator.SetFloat("Value", Value);
        yield return new WaitForSeconds(0.1f);
        Instantiate(StampParticle, StampAnimator.gameObject.transform.GetChild(0).position, transform.rotation);
        yield return new WaitForSeconds(0.15f);
        Shake(-10, 10, 0.25f, GameObject.Find("Camera"));
    }
    public void Shake(float min, float max, float time, GameObject target)
    {
        Hashtable hashtable = new Hashtable();
        hashtable["amount"] = new Vector3(Random.Range(min, max), Random.Range(min, max), Random.Range(min, max));
        hashtable["time"] = time;

        iTween.ShakeRotation(target, hashtable);
    }

    private IEnumerator NextScene()
    {
        yield return new WaitForSeconds(5);

        Application.LoadLevel(GameController.LoadSceneName);
    }
}
