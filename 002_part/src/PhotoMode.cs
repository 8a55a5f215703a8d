/*
 * Free-flying photo camera driven by the Luminosity input manager, using unscaled time so it still
 * moves when game time is scaled or stopped. On enable it detaches from its parent, jumps to the
 * player's main camera and faces the player level; on disable it reattaches with identity
 * rotation. Each frame Update handles capture and menu buttons, then zoom, rotation, and movement
 * with a sphere-cast push-back from walls. Holding any mouse button switches to mouse look and
 * suppresses zoom, vertical button movement and the other buttons.
 */
using static Luminosity.IO.InputManager;
using System;
using System.IO;
using UnityEngine;

public class PhotoMode : MonoBehaviour
{
	#region Variables
	private const float BaseSpeed = 50;
	private const float MinSpeed = 8;
	private const float MaxSpeed = 180;
	private const float lerpSpeed = 1.1f;
	private const float MoveBrakingSpeed = 0.92f;

	private const float RotBaseSpeed = 30;
	private const float RotLerp = 1;


	private const float BaseFOV = 65;
	private const float MinFOV = 7;
	private const float MaxFOV = 120;
	private const float lerpFOV = 10;

	private Transform cameraTransformHousing;
	private Camera PhotoCamera;
	private float currentSpeed;
	private Vector3 Velocity;

	private float currentRot;
	private float currentFOV;

	/// <summary>
	/// Previous mouse position; during a drag it briefly holds the delta and new angles before
	/// being reset.
	/// </summary>
	private Vector3 lastMouse = new Vector3(255, 255, 255);
	private const float camSens = .25f;

	private AudioSource Snap;
	private Rigidbody camBody;

	private RaycastHit hit;

	private string ScreenCapDirectory;
	private string fileType = ".png";
	#endregion Variables

	#region Basic Unity
	private void Awake()
	{
		PhotoCamera = GetComponent<Camera>();
		Snap = GetComponent<AudioSource>();
		// Removing "/SonicGT_Data" from the data path puts the Screenshots folder one level above
		// it.
		ScreenCapDirectory = Application.dataPath.Replace("/SonicGT_Data", string.Empty) + "/Screenshots/";
		if (!Directory.Exists(ScreenCapDirectory))
			Directory.CreateDirectory(ScreenCapDirectory);
		cameraTransformHousing = transform.parent;
	}
	private void OnEnable()
	{
		Velocity = Vector3.zero;
		currentSpeed = BaseSpeed;
		currentRot = RotBaseSpeed;
		currentFOV = BaseFOV;
		// Detached so movement of the housing no longer carries this camera; OnDisable restores
		// the parent cached in Awake.
		transform.parent = null;
		PlayerBhysics Player = FindObjectOfType<PlayerBhysics>();
		transform.position = Player.Resources.MainCamera.transform.position;
		Vector3 toPlayer = (Player.transform.position - transform.position).normalized;

		toPlayer.y = 0;
		transform.rotation = Quaternion.LookRotation(toPlayer);
		PhotoCamera.fieldOfView = currentFOV;
	}
	private void OnDisable()
	{
		transform.rotation = Quaternion.identity;
		transform.parent = cameraTransformHousing;
	}

	void Update()
	{
		OtherInputs();
		FieldOfView();
		Rotation();
		MovementAndColision();
	}
	#endregion

	#region Camera Control
	private void MovementAndColision()
	{
		// +1 while L1-CameraHigh is held, -1 for R2-CamTgl, 0 for both or neither; speed changes
		// by 44 per second, clamped to 8–180.
		float MoveSpeed = ((GetButton("L1-CameraHigh") ? 1 : 0) - (GetButton("R2-CamTgl") ? 1 : 0));
		if (MoveSpeed != 0)
		{
			currentSpeed += MoveSpeed * Time.unscaledDeltaTime * (lerpSpeed * 40);
			currentSpeed = Mathf.Clamp(currentSpeed, MinSpeed, MaxSpeed);
		}
		Vector3 Direction = new Vector3(GetAxis("Horizontal"), 0, -GetAxis("Vertical"));
		Direction = transform.rotation * Direction;
		Direction.y = 0;
		// Input under about 0.35 magnitude counts as released, so horizontal velocity shrinks by
		// 0.92 each frame.
		if (Direction.sqrMagnitude > 0.125f)
		{
			Velocity = Vector3.Lerp(Velocity, Direction.normalized * currentSpeed, Time.unscaledDeltaTime * lerpSpeed);
		}
		else
		{
			Velocity.x *= MoveBrakingSpeed;
			Velocity.z *= MoveBrakingSpeed;
		}
		if (!GetKey(KeyCode.Mouse0) && !GetKey(KeyCode.Mouse1) && !GetKey(KeyCode.Mouse2))
		{
			if (GetButton("A-Jump"))
			{
				Velocity.y = Mathf.Lerp(Velocity.y, currentSpeed, Time.unscaledDeltaTime * lerpSpeed);
			}
			else if (GetButton("X-Stomp"))
			{
				Velocity.y = Mathf.Lerp(Velocity.y, -currentSpeed, Time.unscaledDeltaTime * lerpSpeed);
			}
			else
			{
				Velocity.y *= MoveBrakingSpeed;
			}
		}
		else
		{
			Velocity.y *= MoveBrakingSpeed;
		}

		// Sphere the size of the near clip plane is cast along velocity, or forward when still; on
		// a hit, velocity becomes the surface normal times at least 1, e.g. speed 50 gives 2500 *
		// 0.01 = 25.
		if (Physics.SphereCast(transform.position, PhotoCamera.nearClipPlane, (Velocity.sqrMagnitude > Mathf.Epsilon) ? Velocity : transform.forward, out hit, PhotoCamera.nearClipPlane + 1.4f))
		{
			Debug.Log("HIT A WALL", hit.collider.gameObject);
			Velocity = hit.normal * Mathf.Max(1, Velocity.sqrMagnitude * 0.01f);
		}

		transform.position += Velocity * Time.unscaledDeltaTime;

	}
	private void Rotation()
	{
		Quaternion Base = transform.localRotation;
		Vector3 Dir = Vector3.zero;
		Dir.y = GetAxis("Look_Vertical");
		Dir += transform.right * GetAxis("Look_Horizontal");

		Vector3 newPos = (transform.forward + Dir).normalized;
		Debug.DrawRay(transform.position, newPos * 10, Color.green, 0.5f);

		// Look input under about 0.32 magnitude is ignored; otherwise rotation turns at most 30
		// degrees toward the target with roll dropped.
		if (Dir.sqrMagnitude > 0.1f)
		{
			Quaternion newTransform = Quaternion.LookRotation(newPos);
			Quaternion calculated = Quaternion.RotateTowards(transform.rotation, newTransform, currentRot);
			Base.eulerAngles = new Vector3(calculated.eulerAngles.x, calculated.eulerAngles.y, 0);
		}
		transform.localRotation = Quaternion.Lerp(transform.rotation, Base, Time.unscaledDeltaTime * RotLerp);

		//MOUSE CONTROL!!
		if (GetMouseButton(0) || GetMouseButton(2) || GetMouseButton(1))
		{
			lastMouse = UnityEngine.Input.mousePosition - lastMouse;
			// 100 pixels of horizontal drag gives 100 * 0.25 * 0.65 = 16.25 degrees of yaw;
			// vertical drag is negated into pitch.
			lastMouse = new Vector3(-lastMouse.y * camSens * (BaseFOV * 0.01f), lastMouse.x * camSens * (BaseFOV * 0.01f), 0);
			lastMouse = new Vector3(transform.eulerAngles.x + lastMouse.x, transform.eulerAngles.y + lastMouse.y, 0);
			transform.eulerAngles = lastMouse;
			lastMouse = mousePosition;
		}
		else
			lastMouse = mousePosition;
	}
	private void FieldOfView()
	{
		if (GetKey(KeyCode.Mouse0) || GetKey(KeyCode.Mouse1) || GetKey(KeyCode.Mouse2))
			return;
		float Zoom = ((GetButton("B-Bounce") ? 1 : 0) - (GetButton("Y-LightDash") ? 1 : 0));
		if (Zoom != 0)
		{
			// B-Bounce widens and Y-LightDash narrows the view by 10 degrees per second, clamped
			// to 7–120.
			currentFOV += Zoom * Time.unscaledDeltaTime * lerpFOV;
			currentFOV = Mathf.Clamp(currentFOV, MinFOV, MaxFOV);
			PhotoCamera.fieldOfView = currentFOV;
		}
	}
	private void OtherInputs()
	{
		if (GetKey(KeyCode.Mouse0) || GetKey(KeyCode.Mouse1) || GetKey(KeyCode.Mouse2))
			return;
		if (GetButtonDown("Select"))
		{
			// File name appends local month, day and 12-hour time to seconds; the final 1 keeps
			// native resolution.
			ScreenCapture.CaptureScreenshot(ScreenCapDirectory + "Sonic GT" + System.DateTime.Now.ToString("M_d_hh_mm_ss") + fileType, 1);
			Debug.Log("ScreenCapture Taken!");
			Debug.Log("ScreenCap Location: " + ScreenCapDirectory);
			Snap.Play();
		}
		if (GetButtonDown("R3-CenterCamera"))
		{
			PauseController.TooglePhotoCameraUI(0);
		}
		if (GetButtonDown("Start"))
		{
			PauseController.ToogleCam();
		}
	}
	#endregion
}
