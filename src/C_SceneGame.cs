/*
 * Drives a single motorbike run. Awake keeps only the chosen bike and rider and points both
 * cameras at the bike, then Start reads the bike's top speed from PlayerPrefs. Buttons and phone
 * tilt only set three state enums (move, turn and jump). Each FixedUpdate ramps the matching
 * speed, turn and jump values toward their limits and passes them to the bike. When m_bEndGame is
 * set, the loop switches to a face-camera fly-out and skips all movement.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityEngine.UI;

public class C_SceneGame : MonoBehaviour
{
	///
	///	V_Rider --> E_Rider
	///	V_MotorBike --> E_MotorBike
	public bool m_bEndGame;
	///
	///	Camera
	///
	[SerializeField]
	[Header("Cameras in game")]
	private AutoCam m_AutoCam;
	[SerializeField]
	private Camera m_CameraFace;
	///
	///	Rider Selected
	///
	public static byte m_iRiderSelected;
	[Header("Rider Controller")]
	[SerializeField]
	private V_Rider[] v_Riders;
	public V_Rider v_Rider;
	///
	///	MotorBike Selected
	///
	public static byte m_iMotorBikeSelected;
	[Header("MotorBike Controller")]
	[SerializeField]
	private V_MotorBike[] v_MotorBikes;
	/// <summary>
	/// Holds one animator controller per bike, so the rider's animation follows the bike it sits
	/// on, not the rider.
	/// </summary>
	[SerializeField]
	private RuntimeAnimatorController[] m_RuntimeAnimatorControllers;
	public V_MotorBike v_MotorBike;
	///
	///	BackGround Sky
	///
	[SerializeField]
	private Transform skyTransform;
	/// <summary>
	/// Captured in Awake; FixedUpdate keeps this x and y and only moves z along with the bike.
	/// </summary>
	private Vector3 m_v3SkyStartPosition;
	///
	///	Point in Game
	///
	public Text txtPoint;
	///
	///	MotorBike Acceleration
	///
	[SerializeField]
	[Header("MotorBike Movement")]
	private E_MotorBikeMove e_MotorBikeMove;
	/// <summary>
	/// Variable make car go faster and faster, u can regard this is Acceleration
	/// or 
	/// it make a barrier for easy for the car can run in a range speed.
	/// Recommend: set 1
	/// </summary>
	[SerializeField]
	private float m_fSpeedMinimum = 1f;
	/// <summary>
	/// the maximum acceleration for car.
	/// Recommend: get this variable get in info
	/// </summary>
	[SerializeField]
	private float m_fSpeedMaximum = 10f;
	/// <summary>
	/// current Speed
	/// </summary>
	[SerializeField]
	private float m_fSpeedCurrent;
	///
	///	MotorBike Turn
	///
	[SerializeField]
	[Header("MotorBike Turn")]
	private E_MotorBikeTurn e_MotorBikeTurn;
	/// <summary>
	/// the maximum variable to Turn to Left
	/// Recommend: always -3
	/// </summary>
	[SerializeField]
	private float m_fTurnLeftMaximum = -3f;
	/// <summary>
	/// the maximum variable to Turn to Right
	/// Recommend: always 3
	/// </summary>
	[SerializeField]
	private float m_fTurnRightMaximum = 3f;
	/// <summary>
	/// current variable turn
	/// </summary>
	[SerializeField]
	private float m_fTurnCurrent;
	///
	///	MotorBike Jump
	///
	[SerializeField]
	[Header("MotorBike Jump")]
	private E_MotorBikeJump e_MotorBikeJump;
	/// <summary>
	/// maximum value to jump
	/// </summary>
	[SerializeField]
	private float m_fJumpMaximum = 5f;
	/// <summary>
	/// current jump value
	/// </summary>
	[SerializeField]
	private float m_fJumpCurrent;
	public static C_SceneGame self = null;

    [SerializeField]
    private GameObject mtxtShowPoint;

	[SerializeField]
	private GameObject mControlOne, mControlTwo;
	[SerializeField]
	private Button mButtonChangeControl;
	/// <summary>
	/// True while tilt steering is on; ChangeControlButton toggles it.
	/// </summary>
	private bool isAcceleration = true;
	[SerializeField]
	private Sprite sArrow;
	[SerializeField]
	private Sprite sAcceleration;


	void Awake()
	{
		// static initialization
		self = this;
		///
		///	Prevent the device sleep
		///
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		//
		//	MotorBike
		//
		for (byte i = 0; i < v_MotorBikes.Length; i++)
		{
			// Every unselected bike is destroyed at once, so only the chosen one is left in the
			// scene.
			if (i == m_iMotorBikeSelected)
			{
				v_MotorBike = v_MotorBikes[m_iMotorBikeSelected];
				v_MotorBike.gameObject.SetActive(true);
			}
			else
			{
				DestroyImmediate(v_MotorBikes[i].gameObject);
			}
		}
        //
        //	Rider
        //
        for (byte i = 0; i < v_Riders.Length; i++)
		{
			if (i == m_iRiderSelected)
			{
				v_Rider = v_Riders[m_iRiderSelected];
				// Parenting keeps the rider's world pose and makes it move with the bike's
				// transform.
				v_Rider.transform.SetParent(v_MotorBike.transform, true);
				v_Rider.m_Animator.runtimeAnimatorController = m_RuntimeAnimatorControllers[m_iMotorBikeSelected];
				v_Rider.SetAnimation(E_Rider.State);
			}
			else
			{
				DestroyImmediate(v_Riders[i].gameObject);
			}
		}

		///
		///	Camera Face
		///
		m_CameraFace.gameObject.SetActive(true);
		v_MotorBike.SetCameraFace(m_CameraFace);
		///
		///	Camera Auto
		///
		m_AutoCam.gameObject.SetActive(false);
		// AutoCam starts disabled but already targets the bike and its rigidbody, so
		// ButtonChangeCamera can switch to it at any time.
		m_AutoCam.m_Target = v_MotorBike.transform;
		m_AutoCam.m_TargetRigidbody = v_MotorBike.m_Rigidbody;
		///
		///	BackGround Sky
		///
		m_v3SkyStartPosition = skyTransform.position;
	}
	void Start()
	{
		// The key is built by string concatenation, so bike 1 gives "BikePower" + 1 + 2 =
		// "BikePower12". If the key is missing, it is seeded from the third value of that bike's
		// triple in Info.mArrayIntPowerOfCar.
		if (!PlayerPrefs.HasKey("BikePower" + m_iMotorBikeSelected + 2))
		{
			PlayerPrefs.SetInt("BikePower" + m_iMotorBikeSelected + 2, Info.mArrayIntPowerOfCar[2+ m_iMotorBikeSelected*3]);
		}
		/// <summary>
		/// Variable get speed car
		/// </summary>
		m_fSpeedMaximum = PlayerPrefs.GetInt("BikePower" + m_iMotorBikeSelected + 2)*0.25f;
		Debug.Log("m_fSpeedMaximum: "+ m_fSpeedMaximum);
    }
	// Button Clicks
	///
	///	Button change Camera.
	///
	public void ButtonChangeCamera_OnClick()
	{
		V_SceneGame.self.btnClickSound();
		// Toggles between the face camera and AutoCam. When switching back, the face camera is
		// handed to the bike again before AutoCam is turned off.
		if (m_CameraFace.gameObject.activeSelf)
		{
			m_AutoCam.gameObject.SetActive(true);
			m_CameraFace.gameObject.SetActive(false);
		}
		else
		{
			v_MotorBike.SetCameraFace(m_CameraFace);
			m_AutoCam.gameObject.SetActive(false);
		}
	}
	///
	///	Game Loop
	///
	void FixedUpdate()
	{
		// The shown score counts up by 2 per fixed step toward m_Point and snaps to the exact
		// value once it reaches or passes it. Example: shown 10 and target 13 give 12, then 14,
		// then 13.
		int shownPoint = int.Parse(txtPoint.text);
		if (shownPoint < v_MotorBike.m_Point)
		{
			shownPoint = shownPoint + 2;
			txtPoint.text = shownPoint.ToString();
		}
        else
        {
            txtPoint.text = v_MotorBike.m_Point.ToString();
        }
		// END Update Point

			///status End game.
		if (m_bEndGame)
		{
			MotorBike_TurnRight();
			updateCameraFaceWhenFailed(m_bEndGame);
			return;
		}

		if (isAcceleration)
		{
			Vector3 acceleration = Input.acceleration;
			// A dead zone of 0.1 on the x tilt keeps small hand movements from steering.
			if (acceleration.x < -0.1f)
			{
				MotorBike_TurnLeft();
			}
			else if (acceleration.x > 0.1f)
			{
				MotorBike_TurnRight();
			}
			else
			{
				MotorBike_TurnNormal();
			}
		}
		/// deltaTime in a frame
		float dT = Time.deltaTime;
		///
		///	Check Speed
		///
		switch (e_MotorBikeMove)
		{
			// In FixedUpdate, Time.deltaTime is the fixed step, so every ramp below moves one unit
			// per second. Normal drifts down to the minimum and lifts any lower value straight up
			// to it.
			case E_MotorBikeMove.Normal:
				if (m_fSpeedCurrent > m_fSpeedMinimum)
				{
					m_fSpeedCurrent = m_fSpeedCurrent - dT;
					if (m_fSpeedCurrent < m_fSpeedMinimum)
					{
						m_fSpeedCurrent = m_fSpeedMinimum;
					}
				}
				else if (m_fSpeedCurrent < m_fSpeedMinimum)
				{
					m_fSpeedCurrent = m_fSpeedMinimum;
				}
				break;
			// Bike 0 has a top speed of 12.5, so it goes from the minimum of 1 to full speed in
			// 11.5 seconds.
			case E_MotorBikeMove.SpeedingUp:
				if (m_fSpeedCurrent < m_fSpeedMaximum)
				{
					m_fSpeedCurrent = m_fSpeedCurrent + dT;
					if (m_fSpeedCurrent > m_fSpeedMaximum) // So nhanh hon Max
					{
						m_fSpeedCurrent = m_fSpeedMaximum;
					}
				}
				break;
			// Decays the same way as Normal; MotorBike_MoveSpeedDown has also set the bike's
			// braking flag.
			case E_MotorBikeMove.SpeedingDown:
				if (m_fSpeedCurrent > m_fSpeedMinimum)
				{
					m_fSpeedCurrent = m_fSpeedCurrent - dT;
					if (m_fSpeedCurrent < m_fSpeedMinimum)
					{
						m_fSpeedCurrent = m_fSpeedMinimum;
					}
				}
				break;
		}
		// Move receives this step's distance, speed times dT, not the speed itself.
		v_MotorBike.Move(dT * m_fSpeedCurrent);
		///
		///	Check Turn
		///
		switch (e_MotorBikeTurn)
		{
			// With no turn input, the value returns to 0 from either side and is clamped so it
			// does not cross 0.
			case E_MotorBikeTurn.NoTurn:
				if (m_fTurnCurrent < 0) // Le
				{
					m_fTurnCurrent = m_fTurnCurrent + dT;
					if (m_fTurnCurrent > 0) // lon hon 0
					{
						m_fTurnCurrent = 0;
					}
				}
				else if (m_fTurnCurrent > 0) // Phai
				{
					m_fTurnCurrent = m_fTurnCurrent - dT;
					if (m_fTurnCurrent < 0) // nho hon 0
					{
						m_fTurnCurrent = 0;
					}
				}
				break;
			// Grows toward -3 on the left or 3 on the right, so full lock takes three seconds from
			// straight.
			case E_MotorBikeTurn.TurnLeft:
				if (m_fTurnCurrent > m_fTurnLeftMaximum)
				{
					m_fTurnCurrent = m_fTurnCurrent - dT;
					if (m_fTurnCurrent < m_fTurnLeftMaximum) // nho hon -3
					{
						m_fTurnCurrent = m_fTurnLeftMaximum;
					}
				}
				break;
			case E_MotorBikeTurn.TurnRight:
				if (m_fTurnCurrent < m_fTurnRightMaximum)
				{
					m_fTurnCurrent = m_fTurnCurrent + dT;
					if (m_fTurnCurrent > m_fTurnRightMaximum) // lon hon 3
					{
						m_fTurnCurrent = m_fTurnRightMaximum;
					}
				}
				break;
		}
		// Like Move, Turn gets the value scaled by dT.
		v_MotorBike.Turn(dT * m_fTurnCurrent);
		///
		///	Check Jump
		///
		switch (e_MotorBikeJump)
		{
			case E_MotorBikeJump.NoJumping:
				if (m_fJumpCurrent > 0)
				{
					m_fJumpCurrent = m_fJumpCurrent - dT;
					if (m_fJumpCurrent <= 0)
					{
						m_fJumpCurrent = 0;
					}
				}
				break;
			// While held, the jump value climbs to m_fJumpMaximum, which takes five seconds with
			// the default 5. When released, it falls back to 0 at the same rate.
			case E_MotorBikeJump.JumpingUp:
				if (m_fJumpCurrent < m_fJumpMaximum)
				{
					m_fJumpCurrent = m_fJumpCurrent + dT;
					if (m_fJumpCurrent > m_fJumpMaximum) // Cao Hon
					{
						m_fJumpCurrent = m_fJumpMaximum;
					}
				}
				break;
		}
		// Jump gets a fraction from 0 to 1, so 2.5 of 5 gives 0.5.
		v_MotorBike.Jump(m_fJumpCurrent / m_fJumpMaximum);
		///
		///	Update Sky
		///
		Vector3 v3 = m_v3SkyStartPosition;
		// Keeps the sky 210 units ahead of the bike on z.
		v3.z = v_MotorBike.transform.position.z + 210;
		skyTransform.position = v3;
	}
	// Movement
	public void MotorBike_MoveSpeedUp()
	{
		e_MotorBikeMove = E_MotorBikeMove.SpeedingUp;
		// The braking flag is set only by MotorBike_MoveSpeedDown and cleared by the other two
		// move methods.
		v_MotorBike.m_bBraking = false;
	}
	public void MotorBike_MoveSpeedDown()
	{
		e_MotorBikeMove = E_MotorBikeMove.SpeedingDown;
		// Bat phanh
		v_MotorBike.m_bBraking = true;
	}
	public void MotorBike_MoveSpeedNormal()
	{
		e_MotorBikeMove = E_MotorBikeMove.Normal;
		v_MotorBike.m_bBraking = false;
    }
	// Rider Turn
	public void MotorBike_TurnLeft()
	{
		// The turn and jump methods only set state; FixedUpdate applies it on the next step.
		e_MotorBikeTurn = E_MotorBikeTurn.TurnLeft;
	}
	public void MotorBike_TurnRight()
	{
		e_MotorBikeTurn = E_MotorBikeTurn.TurnRight;
	}
	public void MotorBike_TurnNormal()
	{
		e_MotorBikeTurn = E_MotorBikeTurn.NoTurn;
	}
	// MotorBike_Jump
	public void MotorBike_Jump()
	{
		e_MotorBikeJump = E_MotorBikeJump.JumpingUp;
	}
	public void MotorBike_JumpNormal()
	{
		e_MotorBikeJump = E_MotorBikeJump.NoJumping;
	}
	public void updateCameraFaceWhenFailed(bool failed)
	{
		// Runs only while the face camera is active, and stops moving it once its local z drops
		// below -7.
		if (failed && m_CameraFace.gameObject.activeSelf)
		{
			Transform cameraTransform = m_CameraFace.transform;
			if (cameraTransform.localPosition.z >= -7)
			{
				// Each second the camera moves by (-1, +1, -3) in world space and yaws 2 degrees,
				// then LookAt turns it toward the parent.
				cameraTransform.position -= new Vector3(1, -1, 3) * Time.deltaTime;
				cameraTransform.eulerAngles -= new Vector3(0, 2, 0) * Time.deltaTime;
				cameraTransform.LookAt(cameraTransform.parent);
			}
		}
	}
    public void createTXTPoint()
    {
        // Clones the point popup, parents it here at a random local offset within ±130 by ±100,
        // and destroys it after one second.
        GameObject pointText = Instantiate(mtxtShowPoint, mtxtShowPoint.transform.position, mtxtShowPoint.transform.rotation);
        pointText.transform.SetParent(transform);
        pointText.transform.localPosition = new Vector2(Random.Range(-130f, 130), Random.Range(-100f, 100));
        Destroy(pointText, 1);
    }

	public void ChangeControlButton()
	{
		// isAcceleration starts true, so the first press turns tilt off. With tilt on, mControlTwo
		// shows; with tilt off, mControlOne shows and the turn resets to NoTurn so the last tilt
		// turn does not keep going.
		isAcceleration = !isAcceleration;
		if (isAcceleration)
		{
			
			mControlOne.SetActive(false);
			mControlTwo.SetActive(true);
			mButtonChangeControl.GetComponent<Image>().sprite = sArrow;

		}
		else
		{
			mControlOne.SetActive(true);
			mControlTwo.SetActive(false);
			MotorBike_TurnNormal();
			mButtonChangeControl.GetComponent<Image>().sprite = sAcceleration;
		}
	}
}//EOC
