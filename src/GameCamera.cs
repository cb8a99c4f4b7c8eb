/*
 * Follows the player target with SmoothDamp. It leads the target horizontally by an anchor offset
 * and limits vertical travel to a band that widens as Click toggles a zoom. Start reads the
 * starting size and anchor, and Update animates the zoom and recomputes the band and anchor.
 * LateUpdate moves the camera after the target has moved that frame.
 */
using UnityEngine;
using DG.Tweening;
using DevToDev;

public class GameCamera : MonoBehaviour
{
	public static bool IsMoving = false;

	public Transform Target;

	private float _camSize = 3.5f;
	private float _camKingAnchor = 5.2f;
	private float _camBorderY;
	public float DampTime = 0.1f;
	public float CameraY = 0;
	public Vector3 Velocity = Vector3.zero;
	private PlayerController _pl;

	private float _touchDistance;
	private bool _zooming;
	private int _zoomDirection = 1;

	public bool LevelFinished;

	// Use this for initialization
	void Start () 
	{
		_camSize = GetComponent<Camera>().orthographicSize;
		IsMoving = true;

		// A 4:3 screen (p4X3) uses a nearer anchor of 4.0; others keep 5.2.
		switch(GameController.ScreenProportionsId)
		{
			case (int)Utils.ScreenProportions.p4X3:
				_camKingAnchor = 4.0f;
				break;
		}

		_pl = Target.gameObject.GetComponent<PlayerController>();
	}

	void Update ()
	{
		if (_zooming)
		{
			_camSize += 1.5f * Time.deltaTime * _zoomDirection;
			_camSize = Mathf.Clamp(_camSize, 3f, 3.5f);

			GetComponent<Camera>().orthographicSize = _camSize;
			
			// Size changes by 1.5 units per second within 3 to 3.5; at size 3 the band is plus or
			// minus 0.5 and the anchor is 3.5.
			_camBorderY = 3.5f - _camSize;

			_camKingAnchor = 4.0f - _camBorderY;
		}
	}

	public void Click()
	{
		_zooming = true;
		_zoomDirection *= -1;
	}
	
	void LateUpdate () 
	{
		if (IsMoving && LevelController.KingAlive && !LevelFinished)
		{
			CameraY = Target.position.y;

			// Until a zoom runs, the band is 0, so the camera stays at y 0.
			CameraY = Mathf.Clamp(CameraY, -_camBorderY, _camBorderY);

			Vector3 destination = new Vector3(Target.transform.position.x + _camKingAnchor, CameraY, transform.position.z);
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref Velocity, DampTime);
		}
	}
}
