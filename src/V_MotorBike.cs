/*
 * Controls the player's bike during a run. Start turns the selected bike's stored power and
 * control stats into a top speed (power × 2) and a brake step (control × 0.02). Turn tilts the
 * body and head and stores the steering for Move. Move drives the wheels, keeps forward speed
 * within limits, shifts the bike sideways and updates the speed and distance text. Jump shifts the
 * center of mass. Leaving triggers recycles four road planes and adds points. A collision during
 * the run stops the bike and starts the explosion sequence, which ends with
 * V_SceneGame.OnMissionFailed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



[RequireComponent(typeof(Rigidbody))]
public class V_MotorBike : MonoBehaviour {



    
	[Header ("MotorBike Movement")]

    [SerializeField] private float m_fSpeedFactor           = 2000F;
    [SerializeField] private float m_fMinimumSpeed          = 10.00F;
    /// <summary>
    /// Start replaces this value; for example, a power of 60 gives 120.
    /// </summary>
    [SerializeField] private float m_fMaximumSpeed          = 150.00F;
    /// <summary>
    /// Start replaces this value; for example, a control of 50 removes 1.0 from forward velocity on
    /// each braking Move.
    /// </summary>
    [SerializeField] private float m_fBrakePerUpdate        = 0.10F;  
    public bool  m_bBraking;
    [Header ("This game object")]
    public Rigidbody m_Rigidbody;

    [Header ("MotorBike Turn By Z Axis")]
    [SerializeField] private float m_fRotateBodyFactor      = 500F;
    [SerializeField] private float m_fTurnFactor            = 10F;
    [SerializeField] private float m_fRotateWheelFactor     = 200F;
    [SerializeField] private float m_fHeadRotateFactor      = 100F;
    [SerializeField] private float m_fHeadDefaultRotation   = 91.40F;

    [SerializeField] private Transform m_trfCameraFace;
    [SerializeField] private WheelCollider m_wcdWheelFront;
    [SerializeField] public WheelCollider m_wcdWheelRear;
    [SerializeField] private Transform m_trfWheelFront;
    [SerializeField] private Transform m_trfWheelRear;

    [SerializeField] private float m_fTurn;
    [SerializeField] private float m_fRotateWheel;

    [SerializeField] private Transform m_trfHead;

	[Header("MotorBike Jump")]
	[SerializeField] private Vector3 m_v3CenterOfMass;
    /// <summary>
    /// Jump scales this vector: 1 puts the center of mass at (0, -1, -2.5), and 0.5 at (0, -0.5,
    /// -1.25).
    /// </summary>
    [SerializeField] private Vector3 m_v3MaximumOfMass = new Vector3(0,-1F, -2.5F);
    
    /// <summary>
    /// Four road pieces, from the rearmost (0) to the foremost (3); OnTriggerExit rotates them.
    /// </summary>
    [SerializeField] private GameObject[] mPlaneArray;
    public int m_Point;


    [SerializeField] private ParticleSystem mBoom;
    [SerializeField] private ParticleSystem mFire;
    private AudioSource mAudioSource;
    [SerializeField] private AudioClip[] mBikeSound;
    [SerializeField] private AudioClip mExplosionEffect;

    //-----------------------------------------------------

    private void Start() {


        // Uses the same key and table layout as the garage: bike 2 seeds from entries 6 and 7.
        if (!PlayerPrefs.HasKey("BikePower" + C_SceneGame.m_iMotorBikeSelected + 0)) { // power
            PlayerPrefs.SetInt("BikePower" + C_SceneGame.m_iMotorBikeSelected + 0, Info.mArrayIntPowerOfCar[(C_SceneGame.m_iMotorBikeSelected * 3)]); // * 3 mang ban dau khoi tao danh dau so luong index 
        }
        if (!PlayerPrefs.HasKey("BikePower" + C_SceneGame.m_iMotorBikeSelected + 1)) { // controll
            PlayerPrefs.SetInt("BikePower" + C_SceneGame.m_iMotorBikeSelected + 1, Info.mArrayIntPowerOfCar[1+(C_SceneGame.m_iMotorBikeSelected * 3)]);
        }

        m_fMaximumSpeed = PlayerPrefs.GetInt("BikePower"+ C_SceneGame.m_iMotorBikeSelected+0) * 2;
        m_fBrakePerUpdate = PlayerPrefs.GetInt("BikePower" + C_SceneGame.m_iMotorBikeSelected + 1) * 0.02f;
        Debug.Log("m_fMaximumSpeed: " + m_fMaximumSpeed);
        Debug.Log("m_fBrakePerUpdate: " + m_fBrakePerUpdate);
        

        mAudioSource = GetComponent<AudioSource>();
        
        BikeSound();
       
    }
    /// <summary>
    /// Passing false makes the camera snap onto the mount with zero local offset and rotation;
    /// waitingForFire later checks the mount's first child.
    /// </summary>
    public void SetCameraFace (Camera m_Camera){

		Transform trfCamera                     = m_Camera.transform;

        trfCamera.SetParent (m_trfCameraFace, false);

		trfCamera.localPosition                 = Vector3.zero;
		trfCamera.localEulerAngles              = Vector3.zero;

		m_Camera.gameObject.SetActive (true);

	}
    /// <summary>
    /// The input scales both the rear torque and the sideways shift, so zero input also stops the
    /// drift. The front wheel steers by the angle from the last Turn, and the rear by half of it.
    /// </summary>
    public void Move (float pfMotorTorque){
        Quaternion m_quaRotation;
        Vector3 m_vecPosition;

        m_wcdWheelFront.GetWorldPose(out m_vecPosition, out m_quaRotation);
        m_wcdWheelRear.motorTorque      = pfMotorTorque * m_fSpeedFactor;
		m_wcdWheelFront.steerAngle 		= m_fRotateWheel;
        m_trfWheelFront.position      = m_vecPosition;
        m_trfWheelFront.rotation      = m_quaRotation;

        m_wcdWheelRear.GetWorldPose (out m_vecPosition, out m_quaRotation);
        m_wcdWheelRear.motorTorque      = pfMotorTorque * m_fSpeedFactor;
		m_wcdWheelRear.steerAngle 		= m_fRotateWheel /2;
        m_trfWheelRear.position      = m_vecPosition;
        m_trfWheelRear.rotation      = m_quaRotation;



        Vector3 m_v3Velocity = m_Rigidbody.velocity;
        if (m_bBraking) {
            m_v3Velocity.z -= m_fBrakePerUpdate;
            m_Rigidbody.velocity = m_v3Velocity;
        }

        /*Kiem tra bike co dang max van k va random van toc*/
        if (m_v3Velocity.z > m_fMaximumSpeed){
            m_v3Velocity = new Vector3(m_v3Velocity.x, m_v3Velocity.y, Random.Range(m_fMaximumSpeed - 1, m_fMaximumSpeed + 1));
            m_Rigidbody.velocity = m_v3Velocity;
        }
        else if (m_v3Velocity.z < m_fMinimumSpeed){
            m_v3Velocity = new Vector3(m_v3Velocity.x, m_v3Velocity.y, Random.Range(m_fMinimumSpeed - 1, m_fMinimumSpeed + 1));
            m_Rigidbody.velocity = m_v3Velocity;
        }
        V_SceneGame.self.m_txtKPH.text = m_v3Velocity.z.ToString("0.0") + " kph";
        // Pitch runs from 1 when still to 3 at top speed; at 60 of 120 it is 2.
        mAudioSource.pitch = (m_v3Velocity.z / m_fMaximumSpeed) * 2 +1;

        /*Se rba trai or phai dua vao vector3 va velocity ma ta random ben tren*/
        Vector3 m_v3Position             = m_Rigidbody.position;
        // With a turn of 0.1, a factor of 10 and an input of 1, the bike moves 1 unit sideways per
        // call.
        m_v3Position.x                  += m_fTurn * m_fTurnFactor * pfMotorTorque;
        m_Rigidbody.MovePosition (m_v3Position);

        // Kilometres with one decimal; V_SceneGame parses this text when the run fails.
        V_SceneGame.self.m_txtDistance.text = (m_v3Position.z/1000).ToString("0.0");

    }
   
    [SerializeField]
    public void Turn (float pfTurn){

    	Vector3 m_v3LocalEulerAngles	= transform.localEulerAngles;
		transform.localEulerAngles      = new Vector3 (m_v3LocalEulerAngles.x, m_v3LocalEulerAngles.y, -pfTurn * m_fRotateBodyFactor);

		Vector3 m_v3HeadLocalEulerAngles= m_trfHead.localEulerAngles;
		m_trfHead.localEulerAngles 		= new Vector3(m_v3HeadLocalEulerAngles.x, m_v3HeadLocalEulerAngles.y, m_fHeadDefaultRotation + pfTurn * m_fHeadRotateFactor);

		m_fTurn 						= pfTurn;
		m_fRotateWheel 					= pfTurn * m_fRotateWheelFactor;

    }
    public void Jump (float pfJumpPercent){

        // Set up center of mass base on tilt percent
        m_v3CenterOfMass = m_v3MaximumOfMass * pfJumpPercent;
        m_Rigidbody.centerOfMass = m_v3CenterOfMass;
    }
    /// <summary>
    /// On leaving a Plane trigger, the rearmost piece jumps 200 ahead of the foremost, becomes
    /// element 3 and gets new traffic. A getPoint trigger adds 100 points and asks C_SceneGame to
    /// show them.
    /// </summary>
    private void OnTriggerExit(Collider other) {

        if (other.gameObject.tag == "Plane")    // check neu player kh dung ground trigger, plane na se random
        {
            mPlaneArray[0].transform.position = new Vector3(0, 0, mPlaneArray[3].transform.position.z + 200);
            GameObject temp = mPlaneArray[0];
            mPlaneArray[0] = mPlaneArray[1];
            mPlaneArray[1] = mPlaneArray[2];
            mPlaneArray[2] = mPlaneArray[3];
            mPlaneArray[3] = temp;
            mPlaneArray[3].GetComponent<GenerateCar>().generateCarAndTruck();
        }
        else if(other.gameObject.tag == "getPoint" )// check neu dung 'plus point' ground trigger
        {
            /*cong coin*/
            m_Point += 100;
            C_SceneGame.self.createTXTPoint();
        }
      
    }

    /// <summary>
    /// Any collision at all ends the run; nothing filters by what was hit. Later contacts of the
    /// wreck change nothing.
    /// </summary>
    private void OnCollisionEnter(Collision collision) {
        if (C_SceneGame.self.m_bEndGame) return;
        C_SceneGame.self.m_bEndGame = true; // dung game
        m_Rigidbody.constraints = RigidbodyConstraints.None; // mo hết trang thai cho bike k ddaatt di chuyeern
        m_Rigidbody.AddForce(transform.right * 50); // nay hai xe len banhf sau xe

        
        /*am thanh no*/
        mAudioSource.Stop();
        // The explosion clip is only assigned here; waitingForFire plays it after its delays.
        mAudioSource.clip = mExplosionEffect;
        mAudioSource.loop = false;

        /*dung banh xe*/
        m_wcdWheelFront.motorTorque = 0;
        // Both wheels lose drive and get a strong brake, so the wreck stops rolling.
        m_wcdWheelFront.brakeTorque = 1000;
        m_wcdWheelRear.motorTorque = 0;
        m_wcdWheelRear.brakeTorque = 1000;
        StartCoroutine(waitingForFire()); // WaitForSeconds
    }
    /// <summary>
    /// Waits 1 second, or 1.5 when the mounted camera is active, then plays the sound and starts
    /// the blast 1.7 above the bike. The blast is parented to the bike so it follows it. Fire
    /// starts at the same spot 0.5 seconds later. Then the failure dialog is requested and the body
    /// is made kinematic, which freezes it.
    /// </summary>
    IEnumerator waitingForFire() {
        yield return new WaitForSeconds(1);
        float extraWait = 0f;
        if (m_trfCameraFace.GetChild(0).gameObject.activeSelf) // kiem tra camera dang la camera firstp
        {
            extraWait = 0.5f;
        }
        else
        {
            extraWait = 0f;
        }
        yield return new WaitForSeconds(extraWait);
        mAudioSource.Play();

        Vector3 blastPosition = transform.position;
        blastPosition.y += 1.7f;

      
        mBoom.transform.position = blastPosition;
        mBoom.transform.SetParent(transform);
        mBoom.gameObject.SetActive(true);
        mBoom.Play();
        yield return new WaitForSeconds(0.5f);
        mFire.transform.position = mBoom.transform.position;
        mFire.transform.SetParent(transform);
        mFire.gameObject.SetActive(true);
        mFire.Play();
        V_SceneGame.self.OnMissionFailed();
        m_Rigidbody.isKinematic = true;
    }
    private void BikeSound() {
        // The clip array needs an entry for every selectable bike index.
        mAudioSource.clip = mBikeSound[C_SceneGame.m_iMotorBikeSelected];
        mAudioSource.Play();
    }
}
