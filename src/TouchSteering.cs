/*
 * Turns touches, device tilt and held turn buttons into a steering value from -1 to 1 and gas and
 * brake values from 0 to 1, and places the on-screen controls according to the handedness and
 * steering mode in GameManager's settings. Awake caches each control's HudElementController and
 * its starting offset. Start applies handedness first and then the steering mode, and both paths
 * re-place the pedals. Each frame, Update clears the pedal values, raycasts every touch to find
 * pedal or turn-button hits, tracks one finger on the wheel, then derives steerValue from the
 * active mode and eases it back to zero when nothing steers. The camera methods only switch flags
 * on the cached CamSmoothFollow.
 */
using System;
using UnityEngine;

public class TouchSteering : SingletonBehaviour<TouchSteering>
{
	public Transform steeringWheel;

	public Transform gasPedal;

	public Transform breakPedal;

	public Transform turnLeftButton;

	public Transform turnRightButton;

	/// <summary>
	/// Steering output in -1..1: the wheel angle divided by maxAngle in wheel mode, the smoothed
	/// tilt in tilt mode, or buttonSteerValue in button mode.
	/// </summary>
	public float steerValue;

	public float gasValue;

	/// <summary>
	/// Carries the gas easing from frame to frame, because gasValue itself is reset to 0 at the top
	/// of every Update.
	/// </summary>
	private float lastGasValue;

	public float breakValue;

	private float lastBrakeValue;

	public float cameraRotation;

	/// <summary>
	/// Wheel rotation in degrees, clamped to ±maxAngle; with the default 540 that is one and a half
	/// turns each way.
	/// </summary>
	public float angle;

	/// <summary>
	/// Turn sense from AngleDir: -1, 0 or 1.
	/// </summary>
	private int direction;

	public bool wheelSteering
	{
		get
		{
			return SingletonBehaviour<GameManager>.instance.settings.wheelSteering;
		}
	}

	public bool buttonSteering
	{
		get
		{
			return SingletonBehaviour<GameManager>.instance.settings.buttonSteering;
		}
	}

	public bool tiltSteering
	{
		get
		{
			return SingletonBehaviour<GameManager>.instance.settings.tiltSteering;
		}
	}

	private bool rightHanded
	{
		get
		{
			return SingletonBehaviour<GameManager>.instance.settings.rightHanded;
		}
	}

	private void Awake()
	{
		this.carCamera = (UnityEngine.Object.FindObjectOfType(typeof(CamSmoothFollow)) as CamSmoothFollow);
		// The wheel's and turn buttons' HUD controllers sit on the parent object, and the pedals'
		// sit on the pedal itself; the show and hide calls elsewhere follow the same split.
		this.wheelHudElement = this.steeringWheel.parent.GetComponent<HudElementController>();
		this.gasHudElement = this.gasPedal.GetComponent<HudElementController>();
		this.brakeHudElement = this.breakPedal.GetComponent<HudElementController>();
		this.turnLeftHudElement = this.turnLeftButton.parent.GetComponent<HudElementController>();
		this.turnRightHudElement = this.turnRightButton.parent.GetComponent<HudElementController>();
		// These starting offsets are snapshots, and the handedness methods rebuild each x from
		// their absolute value. Switching sides again and again therefore only flips the sign and
		// never compounds it.
		this.wheelCenter = this.wheelHudElement.ScreenPositionOffset;
		this.gasOffset = this.gasHudElement.ScreenPositionOffset;
		this.brakeOffset = this.brakeHudElement.ScreenPositionOffset;
		this.turnLeftOffset = this.turnLeftHudElement.ScreenPositionOffset;
		this.turnRightOffset = this.turnRightHudElement.ScreenPositionOffset;
		// Unlocks UpdateGasBrakeButtons, which returns early until the HUD controllers above are
		// cached.
		this.everythingSet = true;
	}

	private void Start()
	{
		// Handedness runs before the steering mode, and each re-places the pedals, so the final
		// pedal layout reflects both settings.
		if (this.rightHanded)
		{
			this.ChangeToRightHanded();
		}
		else
		{
			this.ChangeToLeftHanded();
		}
		if (this.buttonSteering)
		{
			this.ChangeToButtonSteering();
		}
		else if (this.tiltSteering)
		{
			this.ChangeToTiltSteering();
		}
		else
		{
			this.ChangeToWheelSteering();
		}
		this.gasPedal.gameObject.SetActive(true);
		this.breakPedal.gameObject.SetActive(true);
	}

	/// <summary>
	/// Anchors the wheel and turn buttons to the bottom left with positive x offsets. wheelCenter.x
	/// also becomes positive, for example -0.2 becomes 0.2, and Update uses it as the wheel pivot.
	/// </summary>
	public void ChangeToRightHanded()
	{
		this.wheelHudElement.AlignPosition = HudElementController.BorderPart.LeftBottom;
		this.wheelCenter.x = Mathf.Abs(this.wheelCenter.x);
		this.wheelHudElement.ScreenPositionOffset.x = this.wheelCenter.x;
		this.wheelHudElement.UpdateElement();
		this.UpdateGasBrakeButtons();
		this.turnLeftHudElement.AlignPosition = HudElementController.BorderPart.LeftBottom;
		this.turnLeftHudElement.ScreenPositionOffset.x = Mathf.Abs(this.turnLeftOffset.x);
		this.turnLeftHudElement.UpdateElement();
		this.turnRightHudElement.AlignPosition = HudElementController.BorderPart.LeftBottom;
		this.turnRightHudElement.ScreenPositionOffset.x = Mathf.Abs(this.turnRightOffset.x);
		this.turnRightHudElement.UpdateElement();
	}

	/// <summary>
	/// Mirror of the right-handed layout: anchored bottom right with negative x. The two turn
	/// buttons also swap which stored offset each one uses.
	/// </summary>
	public void ChangeToLeftHanded()
	{
		this.wheelHudElement.AlignPosition = HudElementController.BorderPart.RightBottom;
		this.wheelCenter.x = -Mathf.Abs(this.wheelCenter.x);
		this.wheelHudElement.ScreenPositionOffset.x = this.wheelCenter.x;
		this.wheelHudElement.UpdateElement();
		this.UpdateGasBrakeButtons();
		this.turnLeftHudElement.AlignPosition = HudElementController.BorderPart.RightBottom;
		this.turnLeftHudElement.ScreenPositionOffset.x = -Mathf.Abs(this.turnRightOffset.x);
		this.turnLeftHudElement.UpdateElement();
		this.turnRightHudElement.AlignPosition = HudElementController.BorderPart.RightBottom;
		this.turnRightHudElement.ScreenPositionOffset.x = -Mathf.Abs(this.turnLeftOffset.x);
		this.turnRightHudElement.UpdateElement();
	}

	public void ChangeToButtonSteering()
	{
		this.turnLeftButton.parent.gameObject.SetActive(true);
		this.turnRightButton.parent.gameObject.SetActive(true);
		this.steeringWheel.parent.gameObject.SetActive(false);
		this.UpdateGasBrakeButtons();
	}

	public void ChangeToTiltSteering()
	{
		this.turnLeftButton.parent.gameObject.SetActive(false);
		this.turnRightButton.parent.gameObject.SetActive(false);
		this.steeringWheel.parent.gameObject.SetActive(false);
		this.UpdateGasBrakeButtons();
	}

	/// <summary>
	/// Right-handed puts gas at the bottom right. Brake normally sits there too with its own
	/// offset, but in tilt mode it moves to the bottom left using the gas offset, so the two pedals
	/// sit on opposite edges. Left-handed is the mirror image.
	/// </summary>
	private void UpdateGasBrakeButtons()
	{
		if (!this.everythingSet)
		{
			return;
		}
		if (SingletonBehaviour<GameManager>.instance.settings.rightHanded)
		{
			this.gasHudElement.AlignPosition = HudElementController.BorderPart.RightBottom;
			this.gasHudElement.ScreenPositionOffset.x = -Mathf.Abs(this.gasOffset.x);
			this.gasHudElement.UpdateElement();
			if (this.tiltSteering)
			{
				this.brakeHudElement.AlignPosition = HudElementController.BorderPart.LeftBottom;
				this.brakeHudElement.ScreenPositionOffset.x = Mathf.Abs(this.gasOffset.x);
			}
			else
			{
				this.brakeHudElement.AlignPosition = HudElementController.BorderPart.RightBottom;
				this.brakeHudElement.ScreenPositionOffset.x = -Mathf.Abs(this.brakeOffset.x);
			}
			this.brakeHudElement.UpdateElement();
		}
		else
		{
			this.gasHudElement.AlignPosition = HudElementController.BorderPart.LeftBottom;
			this.gasHudElement.ScreenPositionOffset.x = Mathf.Abs(this.gasOffset.x);
			this.gasHudElement.UpdateElement();
			if (this.tiltSteering)
			{
				this.brakeHudElement.AlignPosition = HudElementController.BorderPart.RightBottom;
				this.brakeHudElement.ScreenPositionOffset.x = -Mathf.Abs(this.gasOffset.x);
			}
			else
			{
				this.brakeHudElement.AlignPosition = HudElementController.BorderPart.LeftBottom;
				this.brakeHudElement.ScreenPositionOffset.x = Mathf.Abs(this.brakeOffset.x);
			}
			this.brakeHudElement.UpdateElement();
		}
	}

	public void ChangeToWheelSteering()
	{
		this.turnLeftButton.parent.gameObject.SetActive(false);
		this.turnRightButton.parent.gameObject.SetActive(false);
		this.steeringWheel.parent.gameObject.SetActive(true);
		this.UpdateGasBrakeButtons();
	}

	/// <summary>
	/// Pressing copies the camera's current wanted angle into cameraRotation and turns
	/// auto-rotation off. Update then changes cameraRotation by 90 degrees per second while held,
	/// and releasing only stops that change.
	/// </summary>
	public void TurnCameraLeft(bool started)
	{
		this.carCamera.frontCarCamera = false;
		this.carCamera.topCarCamera = false;
		if (started)
		{
			this.cameraRotation = this.carCamera.wantedRotationAngle;
			this.carCamera.autoRotate = false;
			this.turnCameraLeft = true;
		}
		else
		{
			this.turnCameraLeft = false;
		}
	}

	public void TurnCameraRight(bool started)
	{
		this.carCamera.frontCarCamera = false;
		this.carCamera.topCarCamera = false;
		if (started)
		{
			this.cameraRotation = this.carCamera.wantedRotationAngle;
			this.carCamera.autoRotate = false;
			this.turnCameraRight = true;
		}
		else
		{
			this.turnCameraRight = false;
		}
	}

	/// <summary>
	/// The three camera modes below each set one flag and clear the other two, so only one is on at
	/// a time.
	/// </summary>
	public void TurnCameraAuto()
	{
		this.carCamera.topCarCamera = false;
		this.carCamera.frontCarCamera = false;
		this.carCamera.autoRotate = true;
	}

	public void TopCamera()
	{
		this.carCamera.frontCarCamera = false;
		this.carCamera.autoRotate = false;
		this.carCamera.topCarCamera = true;
	}

	public void CarFrontCamera()
	{
		this.carCamera.frontCarCamera = true;
		this.carCamera.autoRotate = false;
		this.carCamera.topCarCamera = false;
	}

	private void Update()
	{
		// Pedal values start at 0 each frame, so lifting a finger drops gas or brake at once; they
		// are raised again only by a touch hit this frame.
		this.gasValue = 0f;
		this.breakValue = 0f;
		this.gasHit = false;
		this.brakeHit = false;
		if (this.buttonSteering)
		{
			// Cleared so that the centering step near the end runs whenever no button is held. For
			// example, at speed 3 and 60 fps, holding a button moves the value 0.05 per frame and
			// reaches full lock in about 0.33 s.
			this.steering = false;
			if (this.turnLeft)
			{
				this.steering = true;
				this.buttonSteerValue -= this.steeringWheelRotationSpeed * Time.deltaTime;
				this.buttonSteerValue = Mathf.Clamp(this.buttonSteerValue, -1f, 1f);
			}
			else if (this.turnRight)
			{
				this.steering = true;
				this.buttonSteerValue += this.steeringWheelRotationSpeed * Time.deltaTime;
				this.buttonSteerValue = Mathf.Clamp(this.buttonSteerValue, -1f, 1f);
			}
		}
		if (this.turnCameraLeft)
		{
			this.cameraRotation += this.rotationSpeed * Time.deltaTime;
		}
		if (this.turnCameraRight)
		{
			this.cameraRotation -= this.rotationSpeed * Time.deltaTime;
		}
		// Touches are processed only when 1 to 5 fingers are down; none, or 6 or more, skips all
		// touch handling this frame.
		if (Input.touchCount > 0 && Input.touchCount < 6)
		{
			foreach (Touch touch in Input.touches)
			{
				// Rays from the main camera reach only 3 units. A pedal hit ends with continue, so
				// that finger is never considered for the wheel.
				if (Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out this.hit, 3f))
				{
					if (this.hit.transform.tag == "gasPedal")
					{
						// Eases from last frame's value toward 1. For example, with sensitivity 4
						// the factor is 4; at a deltaTime of 0.02 gas goes 0.08, then 0.1536, and
						// so on toward 1.
						this.gasValue = Mathf.Lerp(this.lastGasValue, 1f, Time.deltaTime * (2 + SingletonBehaviour<GameManager>.instance.settings.sensitivity / 2));
						this.lastGasValue = this.gasValue;
						// Pressing gas clears the brake memory, so a later brake press eases up
						// from 0.
						this.lastBrakeValue = 0f;
						this.gasHit = true;
						continue;
					}
					if (this.hit.transform.tag == "breakPedal")
					{
						this.breakValue = Mathf.Lerp(this.lastBrakeValue, 1f, Time.deltaTime * (2 + SingletonBehaviour<GameManager>.instance.settings.sensitivity / 2));
						this.lastBrakeValue = this.breakValue;
						this.lastGasValue = 0f;
						this.brakeHit = true;
						continue;
					}
					// A touch on a turn button adds to the same buttonSteerValue as the turnLeft
					// and turnRight flags above, so both can apply in the same frame.
					if (this.buttonSteering)
					{
						if (this.hit.transform.tag == "turnLeft")
						{
							this.steering = true;
							this.buttonSteerValue -= this.steeringWheelRotationSpeed * Time.deltaTime;
							this.buttonSteerValue = Mathf.Clamp(this.buttonSteerValue, -1f, 1f);
						}
						else if (this.hit.transform.tag == "turnRight")
						{
							this.steering = true;
							this.buttonSteerValue += this.steeringWheelRotationSpeed * Time.deltaTime;
							this.buttonSteerValue = Mathf.Clamp(this.buttonSteerValue, -1f, 1f);
						}
					}
				}
				if (this.wheelSteering)
				{
					this.tmpPosition = touch.position;
					// Normalizes to 0..1 of the camera's pixel size, the same units used by the
					// steering zones and wheelCenter.
					this.tmpPosition.x = this.tmpPosition.x / Camera.main.pixelWidth;
					this.tmpPosition.y = this.tmpPosition.y / Camera.main.pixelHeight;
					// A new wheel grab needs a just-begun touch, no finger already held, and a
					// start inside the steering zone: the lower-left 60% for right-handed, or x
					// above 0.4 and y below 0.6 for left-handed.
					if (touch.phase == TouchPhase.Began && this.activeTouch == -1 && this.rightHanded && this.tmpPosition.x < 0.6f && this.tmpPosition.y < 0.6f)
					{
						this.activeTouch = touch.fingerId;
						this.steering = true;
						this.startPosition = touch.position;
						this.startPosition.x = this.startPosition.x / Camera.main.pixelWidth;
						this.startPosition.y = this.startPosition.y / Camera.main.pixelHeight;
						this.relativePosition = this.startPosition;
						this.lastRelativePosition = this.relativePosition;
						// Starts with the previous and current vectors from the pivot equal, so
						// AngleDir sees a zero cross product and returns 0.
						this.lastPosition = this.relativePosition - this.wheelCenter;
						this.direction = (int)this.AngleDir(this.lastPosition, this.relativePosition - this.wheelCenter, Vector3.forward);
					}
					else if (touch.phase == TouchPhase.Began && this.activeTouch == -1 && !this.rightHanded && this.tmpPosition.x > 0.4f && this.tmpPosition.y < 0.6f)
					{
						this.activeTouch = touch.fingerId;
						this.steering = true;
						this.startPosition = touch.position;
						// Left-handed grabs mirror x so the wheel math can treat both sides as
						// right-handed.
						this.startPosition.x = 1f - this.startPosition.x / Camera.main.pixelWidth;
						this.startPosition.y = this.startPosition.y / Camera.main.pixelHeight;
						this.relativePosition = this.startPosition;
						this.lastRelativePosition = this.relativePosition;
						this.lastPosition = this.relativePosition - new Vector2(-this.wheelCenter.x, this.wheelCenter.y);
						this.direction = (int)this.AngleDir(this.lastPosition, this.relativePosition - this.wheelCenter, Vector3.forward);
					}
					if (touch.fingerId == this.activeTouch)
					{
						// The tracked finger is stored unmirrored here; left-handed mirroring
						// happens later, just before the angle is computed.
						this.touchPosition = touch.position;
						this.relativePosition.x = this.touchPosition.x / Camera.main.pixelWidth;
						this.relativePosition.y = this.touchPosition.y / Camera.main.pixelHeight;
					}
					if (touch.fingerId == this.activeTouch && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
					{
						// Releasing the tracked finger frees the grab; steering going false sends
						// the wheel into centering below.
						this.activeTouch = -1;
						this.steering = false;
						this.direction = 0;
					}
				}
			}
		}
		// With no pedal hit this frame, its easing memory is cleared, so the next press starts
		// from 0 again.
		if (!this.gasHit)
		{
			this.lastGasValue = 0f;
		}
		if (!this.brakeHit)
		{
			this.lastBrakeValue = 0f;
		}
		if (this.wheelSteering)
		{
			// InSteeringRange also requires steering, so once the grab is released the wheel eases
			// back to center.
			if (this.InSteeringRange(this.relativePosition))
			{
				if (!this.rightHanded)
				{
					this.relativePosition.x = 1f - this.relativePosition.x;
				}
				this.calculationCenter = this.wheelCenter;
				// The pivot uses the absolute x because the touch position has already been
				// mirrored into right-handed space.
				this.calculationCenter.x = Mathf.Abs(this.wheelCenter.x);
				// Smooths the vector from the pivot, moving deltaTime × 4 of the way each frame
				// from the last vector toward the current touch.
				this.desiredPosition = Vector3.Slerp(this.lastPosition, this.relativePosition - this.calculationCenter, Time.deltaTime * 4f);
				// Counter-clockwise finger motion around the pivot gives 1 and lowers the angle.
				// Left-handed flips the sign, because mirroring x reverses the sense of rotation.
				this.direction = (int)this.AngleDir(this.lastRelativePosition - this.calculationCenter, this.relativePosition - this.calculationCenter, Vector3.forward);
				if (!this.rightHanded)
				{
					this.direction *= -1;
				}
				if (this.direction == -1)
				{
					this.angle += Vector3.Angle(this.desiredPosition, this.lastPosition);
				}
				else if (this.direction == 1)
				{
					this.angle -= Vector3.Angle(this.desiredPosition, this.lastPosition);
				}
				// For example, with maxAngle 540 an angle of 270 turns the wheel model 270 degrees
				// about its local Y and gives a steerValue of 0.5.
				this.angle = Mathf.Clamp(this.angle, -this.maxAngle, this.maxAngle);
				if (Mathf.Abs(this.angle) <= this.maxAngle)
				{
					this.steeringWheel.transform.localRotation = Quaternion.Euler(0f, this.angle, 0f);
					this.steerValue = this.angle / this.maxAngle;
				}
				this.lastPosition = this.desiredPosition;
				this.lastRelativePosition = this.relativePosition;
			}
			else
			{
				// Without an active grab, steerValue falls by 3 per second toward 0 and snaps to 0
				// below 0.1. From 0.5 at 60 fps it snaps after about 8 frames.
				if (Mathf.Abs(this.steerValue) > 0.1f)
				{
					this.steerValue -= this.steeringWheelRotationSpeed * Time.deltaTime * Mathf.Sign(this.steerValue);
					this.steeringWheel.transform.localRotation = Quaternion.Euler(0f, this.steerValue * this.maxAngle, 0f);
				}
				else
				{
					this.steeringWheel.transform.localRotation = Quaternion.identity;
					this.steerValue = 0f;
				}
				// Keeps angle in step with steerValue so the next grab continues from the wheel's
				// current rotation.
				this.angle = this.steerValue * this.maxAngle;
			}
		}
		else if (this.tiltSteering)
		{
			// Scaling by 4 means a tilt reading of 0.25 already reaches full lock after the clamp;
			// Lerp with deltaTime × 10 smooths the changes.
			this.accX = Input.acceleration.x * 4f;
			this.accX = Mathf.Clamp(Mathf.Lerp(this.prevAccelerationX, this.accX, Time.deltaTime * 10f), -1f, 1f);
			if (this.accX != 0f)
			{
				this.steering = true;
			}
			else
			{
				this.steering = false;
			}
			this.prevAccelerationX = this.accX;
			if (!this.steering)
			{
				if (Mathf.Abs(this.accX) > 0.1f)
				{
					this.accX -= this.steeringWheelRotationSpeed * Time.deltaTime * Mathf.Sign(this.accX);
				}
				else
				{
					this.accX = 0f;
				}
			}
			this.steerValue = this.accX;
		}
		else if (this.buttonSteering)
		{
			// When no turn button is held, the value eases toward 0 at the same rate as the wheel
			// and snaps to 0 below 0.1.
			if (!this.steering)
			{
				if (Mathf.Abs(this.buttonSteerValue) > 0.1f)
				{
					this.buttonSteerValue -= this.steeringWheelRotationSpeed * Time.deltaTime * Mathf.Sign(this.buttonSteerValue);
				}
				else
				{
					this.buttonSteerValue = 0f;
				}
			}
			this.steerValue = this.buttonSteerValue;
		}
	}

	/// <summary>
	/// Uses the same zones as the grab test in Update, and is true only while a finger is held.
	/// </summary>
	private bool InSteeringRange(Vector2 position)
	{
		return (this.rightHanded && position.x < 0.6f && position.y < 0.6f && this.steering) || (!this.rightHanded && position.x > 0.4f && position.y < 0.6f && this.steering);
	}

	private void OnDisable()
	{
		// The checks before touching GameManager matter, because every settings property reads its
		// instance.
		if (this.steeringWheel != null)
		{
			if (Application.isPlaying && SingletonBehaviour<GameManager>.instance != null)
			{
				if (this.buttonSteering)
				{
					this.turnLeftButton.parent.gameObject.SetActive(false);
					this.turnRightButton.parent.gameObject.SetActive(false);
				}
				else if (this.wheelSteering)
				{
					this.steeringWheel.parent.gameObject.SetActive(false);
				}
				this.gasPedal.gameObject.SetActive(false);
				this.breakPedal.gameObject.SetActive(false);
			}
		}
	}

	private void OnEnable()
	{
		// Needs GameManager to report everythingSet before the controls for the current mode are
		// shown again and the pedals are re-placed.
		if (this.steeringWheel != null && SingletonBehaviour<GameManager>.instance != null && SingletonBehaviour<GameManager>.instance.everythingSet)
		{
			if (this.buttonSteering)
			{
				this.turnLeftButton.parent.gameObject.SetActive(true);
				this.turnRightButton.parent.gameObject.SetActive(true);
			}
			else if (this.wheelSteering)
			{
				this.steeringWheel.parent.gameObject.SetActive(true);
			}
			this.gasPedal.gameObject.SetActive(true);
			this.breakPedal.gameObject.SetActive(true);
			this.UpdateGasBrakeButtons();
		}
	}

	/// <summary>
	/// Returns the sign of (fwd × targetDir) · up. With up as the Z axis and flat vectors, that is
	/// the sign of fwd.x·target.y − fwd.y·target.x; for example, (1,0) to (0,1) gives 1.
	/// </summary>
	private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		Vector3 lhs = Vector3.Cross(fwd, targetDir);
		float dot = Vector3.Dot(lhs, up);
		if (dot > 0.0)
		{
			return 1f;
		}
		if (dot < 0.0)
		{
			return -1f;
		}
		return 0f;
	}

	/// <summary>
	/// -1 means no finger is currently holding the wheel.
	/// </summary>
	private int activeTouch = -1;

	/// <summary>
	/// Full-lock wheel angle in degrees; steerValue is angle divided by this.
	/// </summary>
	public float maxAngle = 540f;

	/// <summary>
	/// Camera turn speed in degrees per second while a camera button is held.
	/// </summary>
	private float rotationSpeed = 90f;

	/// <summary>
	/// Steering units per second, used for button turning and for every return-to-center decay.
	/// </summary>
	private float steeringWheelRotationSpeed = 3f;

	private Rect touchZone;

	/// <summary>
	/// Wheel pivot taken from the wheel HUD's offset; Update subtracts it from touch positions in
	/// 0..1 screen units.
	/// </summary>
	private Vector2 wheelCenter;

	private Vector2 gasOffset;

	private Vector2 brakeOffset;

	private Vector2 turnLeftOffset;

	private Vector2 turnRightOffset;

	private Vector2 startPosition;

	private Vector2 lastPosition;

	private Vector2 touchPosition;

	private Vector2 relativePosition;

	private Vector2 desiredPosition;

	private Vector2 lastRelativePosition;

	private Vector2 tmpPosition;

	private bool steering;

	private Ray ray;

	private RaycastHit hit;

	/// <summary>
	/// Button-mode steering in -1..1; it is copied into steerValue only when button steering is
	/// active.
	/// </summary>
	public float buttonSteerValue;

	private Vector2 calculationCenter;

	private CamSmoothFollow carCamera;

	private bool turnCameraLeft;

	private bool turnCameraRight;

	/// <summary>
	/// Held-button flags read at the start of Update in button mode.
	/// </summary>
	public bool turnLeft;

	public bool turnRight;

	private HudElementController wheelHudElement;

	private HudElementController gasHudElement;

	private HudElementController brakeHudElement;

	private HudElementController turnLeftHudElement;

	private HudElementController turnRightHudElement;

	private float accX;

	/// <summary>
	/// Last frame's smoothed tilt, used as the starting point of the next Lerp.
	/// </summary>
	private float prevAccelerationX;

	/// <summary>
	/// False until Awake has cached the HUD controllers; UpdateGasBrakeButtons returns early while
	/// it is false.
	/// </summary>
	private bool everythingSet;

	private bool gasHit;

	private bool brakeHit;
}
