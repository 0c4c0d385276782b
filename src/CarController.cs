/*
 * Drives a vehicle's WheelColliders from on-screen pads: each Update, while no pause, game-over or
 * time-out flag is set, it reads the mouse (in the editor) or every touch (elsewhere) and raycasts
 * from hcamera to find which pad or button was pressed. It turns that into gas, brake, gear and
 * toggle state. That state becomes motor and brake torque on the colliders under wheels, and the
 * wheel meshes are turned to match collider steer and rpm. Engine pitch on an added looping
 * AudioSource rises while gas is held and falls after release. Pause and the public sound methods
 * let other scripts freeze the car or silence it.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	public Transform[] wheels;
	public Transform[] frdisks;
	public Transform[] tyre;
	
	private GameObject car;
	
	/// <summary>
	/// Normal centre of mass, set on the rigidbody in Start and again at the top of every Update;
	/// braking swaps in Center_of_Mass_Break (x 0.8 instead of 1.3) for that frame only.
	/// </summary>
	public Vector3 Center_of_Mass = new Vector3(1.3f, 0.5f, 0);
	public Vector3 Center_of_Mass_Break = new Vector3(0.8f, 0.5f, 0);
	
	public float maxSteer = 30;

	
	public float enginePower = 200.0f;
	public float power = 0.0f;
	public float brake = 0.0f;
	public float steer = 0.0f;
	public float divider = 30.0f;
	private float yamount = 0.0f;
	
	/// <summary>
	/// Gear direction: true gives +0.6 of engine power and false gives −0.6; each press on GearPad
	/// flips it.
	/// </summary>
	public bool isForwardGear = true;
	public bool isjoystickup = true;
	
	private string gearstring = "Forward";
	
	private int keypressed = 0;
	
	public GameObject water;
	public AudioClip waterfallSound;
	
	//GasPad,BreakPad
	public GameObject GasPad;
	public GameObject BreakPad;
	public GameObject GearPad;
	public GameObject joystick;
	
	public GameObject timeTextMesh;
	public GameObject excavatorinsand;
	public GameObject sandindumper;
	
	public Sprite gearForward;
	public Sprite gearReverse;
	public Sprite joyForward;
	public Sprite joyReverse;
	
	public GameObject excavatorbody;
	
	public Camera hcamera;
	/////////////////////////
	
	bool front;
	bool back;
	
	/// <summary>
	/// Pedal state kept across frames; power and brake are rebuilt from these flags every Update,
	/// and gas wins if both are set.
	/// </summary>
	bool apply_gas = false;
	bool apply_brakes = false;
	private bool isPaused = false;
	private bool animat = false;
	
	private CarController carscript;
	
	Vector3 v3StartRot;
	Vector2 v2Axis;
	Vector2 lastMousePosition;
	float fStartAngle;
	public float totalRotation;
	bool flag = false;
	private bool reachedMaxRotation;
	private bool isMouseUp;
	private RuntimePlatform platform;

	
	RaycastHit hitt;
	public int i=0 ;
	
	RaycastHit hit, hit2;
	private Ray ray;
	
	private bool isGameOver = false;
	
	WheelHit whit;

	public bool isFourWheelDrive = false;
	public bool isGameStart;
	
	public AudioClip sound_carIdle;
	public AudioClip sound_raceUp;
	public AudioClip sound_raceDown;
	public AudioSource carIdle_audio;
	public AudioSource raceUp_audio;
	public AudioClip crashsound;
	
	/// <summary>
	/// Level time of the last collision; once 0.5 s have passed after it, Update turns
	/// isCollisionEnable back on.
	/// </summary>
	private float timeToCollide = 0;
	private bool isCollisionEnable = true;
	
	/// <summary>
	/// Start sets this to false, and that is what lets the editor horn play.
	/// </summary>
	private bool EngineStart = true;
	Texture2D handleTexture;
	
	RaycastHit hitinside;
	
	bool StartTheCar = false;
	public AudioClip Carignition;
	public GameObject StartTheCarText;
	public GameObject hornButton;
	public AudioClip hornSound;
	
	public bool soundPlay = true;
	public bool soundStopFlag = true;
	
	public float Brake;
	
	private bool iscollided = false;
	private string previousCollider = string.Empty;
	
	
	bool status = false;
	
	
	bool isGameFinished = false;
	
	/// <summary>
	/// When true, wheels and tyre must each hold at least six entries, because Update spins tyre 4
	/// and 5 from colliders 4 and 5.
	/// </summary>
	public bool isGameHasMoreTires;
	
	int levels;
	
	bool isWaterOn= false, isInnerCameraOn = false;
	public GameObject cameraS;
	public GameObject inerCam;
	public Sprite s1,s2;
	public Transform tyr1,tyr2;
	
	bool touchDown = false;
	
	public float forceStrength = 0.0f;
	
	void Start () 
	{
		isWaterOn = false;
		isInnerCameraOn = false;
		levels = Application.loadedLevel;
		isGameStart = true;
		yamount = 0.0f;
		
		this.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		
		timeToCollide = Time.timeSinceLevelLoad;
		isCollisionEnable = true;
		iscollided = false;
		isCollisionEnable = true;
		this.rigidbody.centerOfMass = Center_of_Mass;
		isForwardGear = true;
		isjoystickup = true;
		
		apply_gas = false;
		apply_brakes = false;
		
		platform = Application.platform;
		carscript = (CarController)transform.GetComponent ("CarController");
		flag = false;
		//positions
		Vector3 temp = hcamera.WorldToScreenPoint (GasPad.transform.position);
		// Each pad keeps its depth and height but moves to a fixed offset from the right screen
		// edge: world to screen, replace x with Screen.width minus the Utils.getX value, then
		// screen back to world.
		temp.x = (Screen.width - Utils.getX (70));
		Vector3 temp1 = hcamera.ScreenToWorldPoint (temp);
		GasPad.transform.position = temp1;
		
		temp = hcamera.WorldToScreenPoint (BreakPad.transform.position);
		temp.x = (Screen.width - Utils.getX (180));
		temp1 = hcamera.ScreenToWorldPoint (temp);
		BreakPad.transform.position = temp1;
		
		temp = hcamera.WorldToScreenPoint (GearPad.transform.position);
		temp.x = (Screen.width - Utils.getX (100));
		temp1 = hcamera.ScreenToWorldPoint (temp);
		GearPad.transform.position = temp1;
		// With the default saved value of 15 this gives 270 / 15 = 18; a saved 30 gives 9.
		divider = 270.0f / PlayerPrefs.GetInt ("steer", 15);
		// Four-wheel drive is on only when the saved value is exactly 1; a missing key reads as 0.
		isFourWheelDrive = PlayerPrefs.GetInt ("fourwheeldrive") == 1;
		handleTexture = (Texture2D)Resources.Load ("handle", typeof(Texture2D));
		
		// Idle engine loop on its own AudioSource, started two seconds after Start; its pitch also
		// serves as the rev level that Update reads and changes.
		carIdle_audio = transform.gameObject.AddComponent<AudioSource> ();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		carIdle_audio.volume = 1.0f;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed (2);
		EngineStart = false;
		StartTheCar = true;
		// Second source with pitch 0; nothing here calls Play on it.
		raceUp_audio = transform.gameObject.AddComponent<AudioSource> ();
		raceUp_audio.clip = sound_raceUp;
		raceUp_audio.playOnAwake = false;
		raceUp_audio.pitch = 0;
	}
	public void SoundPlayOneTime(){
		soundPlay = false;
		soundStopFlag = true;
	}
	/// <summary>
	/// Stopping the idle loop also halts the pitch and gas re-assertion in the touch branch of
	/// Update, since that branch checks isPlaying.
	/// </summary>
	public void SoundStop(){
		carIdle_audio.Stop();
		soundStopFlag = false;
		soundPlay = true;
		
	}
	
	public void isGameStarted(bool temp){
		isGameStart = temp;
	}
	public void Default(){
		GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
	}
	
	/// <summary>
	/// Runs only while the car is not paused or game-over, the game has started and TimeController
	/// reports neither time-over nor pause; otherwise the colliders keep whatever torques were last
	/// set.
	/// </summary>
	void Update () 
	{
		if (!isPaused  && !isGameOver && isGameStart && !TimeController.isTimeOver && !TimeController.isGamePaused)
		{
			ray = hcamera.ScreenPointToRay(Input.mousePosition);
			if(Input.touchCount > 0)
			{
				ray = hcamera.ScreenPointToRay(Input.GetTouch (0).position);
			}
			
			// Reset every frame because the brake branch below moves it to Center_of_Mass_Break;
			// without this the braking balance would stay after the pedal is released.
			this.rigidbody.centerOfMass = Center_of_Mass;
			
			// Pads are drawn flat here and tilted 30 degrees again further down only while their
			// pedal is active.
			GasPad.transform.localRotation = Quaternion.Euler ( new Vector3(0,0,0));
			BreakPad.transform.localRotation = Quaternion.Euler ( new Vector3(0,0,0));
			
			power = 0;
			brake = 0.0f;
			
			int i = 0;
			Touch touch;
			int touchCount = Input.touchCount;
			if (touchCount == 0)
			{				
				// On a phone with no fingers down both pedal flags are cleared, so lifting every
				// finger stops both drive and brake.
				if(platform == RuntimePlatform.Android ||platform == RuntimePlatform.IPhonePlayer)
				{
					power = 0.0f;
					brake = 0.0f;
				apply_brakes = false;
				apply_gas = false;
				}	
			}
			
			//Only for Editor Test
			touchDown = false;
			// The editor path treats the mouse as one touch: gas reacts while the button is held,
			// but brake, gear, camera and water react through GetMouseButtonDown, so each toggle
			// flips once per click.
			if( platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
			{
				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray,out hit))
				{
					if (Input.GetMouseButton (0))
					{
						if (hit.collider.gameObject == hornButton)
						{
							if(!EngineStart)
							{
								audio.PlayOneShot(hornSound);
							}
						}
						
						if (hit.collider.gameObject == GasPad)
						{
							apply_gas = true;
							apply_brakes = false;
							touchDown = true;
							Debug.Log ("race");
							tyrerotate.rotations = true;
						}
					}
					
					if (Input.GetMouseButtonDown (0))
					{
						if (hit.collider.gameObject == BreakPad)
						{
							Debug.Log (hit.collider.gameObject.name);
							apply_brakes = true;
							apply_gas = false;
							tyrerotate.rotations = false;
						}
						
						if (hit.collider.gameObject == cameraS)
						{
							if(isInnerCameraOn == false)
							{
								inerCam.SetActive(true);
								isInnerCameraOn = true;
							}
							else 
							if(isInnerCameraOn == true)
							{
								inerCam.SetActive(false);
								isInnerCameraOn = false;
							}
						}
						
						// The water toggle alternates between sprite s1 with the looping waterfall
						// sound and sprite s2 with silence; it matches the hit by object, tag or
						// name.
						if(hit.collider.gameObject == water || hit.collider.tag == "w" || hit.collider.name == "water")
						{
							if(isWaterOn == false)
							{
								water.GetComponent<SpriteRenderer>().sprite = s1;
								isWaterOn = true;
								audio.clip = waterfallSound;
								audio.loop = true;
								audio.Play();
							}
							else if(isWaterOn == true)
							{
								water.GetComponent<SpriteRenderer>().sprite = s2;
								isWaterOn = false;
								audio.Stop();
								
							}
							
							Debug.Log("siren hit");
						}
						
						
						if (hit.collider.gameObject == GearPad)
						{
							Debug.Log (hit.collider.gameObject.name);
							if (isForwardGear)
							{
								GearPad.GetComponent<SpriteRenderer>().sprite = gearReverse;
							}
							else
							{
								GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
							}
							isForwardGear = !isForwardGear;
						}
					}
					
					
					// Releasing over either pedal clears both; a release anywhere else leaves the
					// pedal flags as they were.
					if (Input.GetMouseButtonUp (0))
					{
						//Sit back and relax
						if (Physics.Raycast (ray, out hit))
						{
							if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
							{
								power = 0.0f;
								brake = 0.0f;
								apply_brakes = false;
								apply_gas = false;
							}
						}
					}
				}
				
				// Rev pitch climbs 0.01 per frame while gas is held until it passes 1.4 (so at
				// most about 1.41), and falls 0.02 per frame after release until it is 1.0 or
				// less.
				if (touchDown)
				{
					if (carIdle_audio.pitch <= 1.4f)
					{
						carIdle_audio.pitch += 0.01f;
					}
				}
					else
				if (!touchDown)
				{
					if (carIdle_audio.pitch > 1.0f)
					{
						carIdle_audio.pitch -= 0.02f;
					}
					else
						if (carIdle_audio.pitch < 0.0f)
					{
						carIdle_audio.pitch = 0.0f;
					}
				}
				
			}
			else //for MobileTouch
			{
				// Every touch is handled, so different fingers can press gas and gear in one
				// frame; press actions fire only on TouchPhase.Began, so a held finger does not
				// toggle anything again.
				for(;i < touchCount && !isGameOver ; i++)
				{
					touch = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay(touch.position);
					if (Physics.Raycast(ray,out hit))
					{
						if (touch.phase == TouchPhase.Began)
						{
							// The touch horn needs StartTheCar, which Start sets.
							if (hit.collider.gameObject == hornButton && StartTheCar)
							{
								audio.PlayOneShot(hornSound);
							}
							
							if (hit.collider.gameObject == GasPad)
							{
								apply_gas = true;
								apply_brakes = false;
								touchDown = true;
								tyrerotate.rotations = true;
							}
							if (hit.collider.gameObject == BreakPad)
							{
								apply_brakes = true;
								apply_gas = false;
								tyrerotate.rotations = false;
							}
							if (hit.collider.gameObject == joystick)
							{
								if (isjoystickup)
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse;
								}
								else
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyForward;
								}
								
								isjoystickup = !isjoystickup;
							}
							
							if (hit.collider.gameObject == GearPad)
							{
								if (isForwardGear)
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
								}
								else
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
								}
								
								isForwardGear = !isForwardGear;
							}
							
							
							if (hit.collider.gameObject == cameraS)
							{
								if(isInnerCameraOn == false)
								{
									inerCam.SetActive(true);
									isInnerCameraOn = true;
								}
								else if(isInnerCameraOn == true)
								{
									inerCam.SetActive(false);
									isInnerCameraOn = false;
								}
							}
							
							if(hit.collider.gameObject == water || hit.collider.tag == "w" || hit.collider.name == "water")
							{
								if(isWaterOn == false)
								{
									water.GetComponent<SpriteRenderer>().sprite = s1;
									isWaterOn = true;
									audio.clip = waterfallSound;
									audio.loop = true;
									audio.Play();
								}
								else if(isWaterOn == true)
								{
									water.GetComponent<SpriteRenderer>().sprite = s2;
									isWaterOn = false;
									audio.Stop();
									
								}
								
								Debug.Log("siren hit");
							}
						}
						
						// A finger ending over either pedal clears both pedal flags, even if
						// another finger is still on the other pedal.
						if (touch.phase == TouchPhase.Ended)
						{
							//Sit back and relax
							if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
							{
								power = 0.0f;
								brake = 0.0f;
								apply_brakes = false;
								apply_gas = false;
							}
						}
						
						
					}
				}
				
				// This second pass recomputes touchDown as whether any current touch, in any
				// phase, lies over GasPad.
				touchDown = false;
				i = 0;
				for(;i < touchCount && !isGameOver ; i++)
				{
					touch = Input.GetTouch(i);
					ray = hcamera.ScreenPointToRay(touch.position);
					if (Physics.Raycast(ray,out hit))
					{
						if (hit.collider.gameObject == GasPad)
						{
							touchDown = true;
							break;
						}
					}
				}
				
				// Only while the idle loop plays: holding gas raises pitch and re-asserts gas
				// until pitch passes 1.4, and not holding gas lowers pitch and clears gas while
				// pitch is still 1.0 or more.
				if (carIdle_audio.isPlaying && touchDown)
				{
					
					
					if (carIdle_audio.pitch <= 1.4f)
					{
						carIdle_audio.pitch += 0.01f;
						
						apply_gas = true;
						apply_brakes = false;
					}
					
				}
					else 
				if (carIdle_audio.isPlaying && !touchDown)
				{
					if (carIdle_audio.pitch >= 1.0f)
					{
						carIdle_audio.pitch -= 0.02f;
						power = 0.0f;
						brake = 0;
						apply_gas = false;
					}
				}
				
				
			}
			
			
			if (apply_gas)
			{
				GasPad.transform.localRotation = Quaternion.Euler ( new Vector3(30, 0,0));
				if (isForwardGear)
				{
					power = 0.6f;
				}
				else
				{
					power = -0.6f;
				}
			}
				else
			if(apply_brakes)
			{
				BreakPad.transform.localRotation = Quaternion.Euler ( new Vector3(30, 0,0));
				this.rigidbody.centerOfMass = Center_of_Mass_Break;
				// Brake torque equals the body's mass; a 1500 kg body gets 1500 on each of the
				// four wheels.
				brake = this.rigidbody.mass;
			}
			
			// With the default enginePower of 200, forward gives 0.6 × 200 = 120 motor torque and
			// reverse gives −120.
			power = power * enginePower;
			
			// Colliders 0 and 1 are the steered wheels; steer is only read in this class, never
			// assigned.
			GetCollider(0).steerAngle = steer;
			GetCollider(1).steerAngle = steer;
			
			// While braking, motor torque is zeroed so brake and drive never fight on any wheel.
			if (brake > 0)
			{
				GetCollider(0).brakeTorque = brake;
				GetCollider(1).brakeTorque = brake;
				GetCollider(2).brakeTorque = brake;
				GetCollider(3).brakeTorque = brake;
				GetCollider(0).motorTorque = 0;
				GetCollider(1).motorTorque = 0;
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0; 
			}
				
				else
			{
				GetCollider(0).brakeTorque = 0;
				GetCollider(1).brakeTorque = 0;
				GetCollider(2).brakeTorque = 0;
				GetCollider(3).brakeTorque = 0;
				// Two-wheel drive powers only colliders 2 and 3, and the first pair rolls free.
				if (!isFourWheelDrive)
				{
					GetCollider(2).motorTorque = power;
					GetCollider(3).motorTorque = power; 
					
				}
				else
				{
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
					GetCollider(2).motorTorque = power;
					GetCollider(3).motorTorque = power; 
				}
				
			}
			
			
			//ROTATE STEERINGS ANGLE
			//TYRES STEERING ROTATION
			
			
			if (PlayerPrefs.GetInt("steering") == 0)
			{
				frdisks[0].localRotation = Quaternion.Euler (0, GetCollider (0).steerAngle, 0);
				frdisks[1].localRotation = Quaternion.Euler (0, GetCollider (1).steerAngle, 0);
			}
			else
			{
				frdisks[0].localRotation = Quaternion.Euler (0, Input.acceleration.x*20f, 0);
				frdisks[1].localRotation = Quaternion.Euler (0, Input.acceleration.x*20f, 0);
			}
			
			// rpm × 6 turns revolutions per minute into degrees per second (360 / 60), and
			// deltaTime gives this frame's share; 100 rpm at 0.02 s is 12 degrees.
			tyre[0].Rotate (GetCollider (0).rpm*6*Time.deltaTime, 0, 0);
			tyre[1].Rotate (GetCollider (1).rpm*6*Time.deltaTime, 0, 0);
			tyre[2].Rotate (GetCollider (2).rpm*6*Time.deltaTime, 0, 0);
			tyre[3].Rotate (GetCollider (3).rpm*6*Time.deltaTime, 0, 0);
			if (isGameHasMoreTires)
			{
				tyre[4].Rotate (GetCollider (4).rpm*6*Time.deltaTime, 0, 0);
				tyre[5].Rotate (GetCollider (5).rpm*6*Time.deltaTime, 0, 0);
			}
			
			
			if (Time.timeSinceLevelLoad - timeToCollide > 0.5f && !isCollisionEnable)
			{
				isCollisionEnable = true;
			}
		}
	}
	
	public void stopAllSounds()
	{
		carIdle_audio.Stop ();
	}
	
	/// <summary>
	/// Looks the WheelCollider up on every call; wheels[n] must exist and carry one, or the caller
	/// throws.
	/// </summary>
	WheelCollider GetCollider(int n)
	{
		return wheels[n].gameObject.GetComponent<WheelCollider>();	
	}
	
	
	public void ApplyBreaks()
	{
		Debug.Log( transform.name  +" breaks");
	}
	
	/// <summary>
	/// Pause(true) stops Update and holds the car with 0.9 × mass brake torque on four wheels;
	/// Pause(false) sets the same torque, but the next Update overwrites it.
	/// </summary>
	public void Pause(bool val)
	{
		isGameFinished = val;
		isPaused = val;
		power = 0;
		brake = 0.0f;
		apply_brakes = false;
		apply_gas = false;
		
		GetCollider(0).brakeTorque = this.rigidbody.mass*0.9f;
		GetCollider(1).brakeTorque = this.rigidbody.mass*0.9f;
		GetCollider(2).brakeTorque = this.rigidbody.mass*0.9f;
		GetCollider(3).brakeTorque = this.rigidbody.mass*0.9f;
		GetCollider(0).motorTorque = 0;
		GetCollider(1).motorTorque = 0;
		GetCollider(2).motorTorque = 0;
		GetCollider(3).motorTorque = 0; 
	}
	
	private void SetGameOverWithCrash(bool val)
	{
		isGameOver = val;
	}
	
	void OnCollisionEnter(Collision collision)
	{
	}
	
	void OnCollisionStay(Collision collision)
	{
	}
	
	
	/// <summary>
	/// These touch helpers look only at the first touch.
	/// </summary>
	bool isTouchDown()
	{
		if(Input.touchCount > 0)
		{
			// is Touch in the first touch
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				
				return true;
			}
		}
		
		return false;
	}
	
	
	bool isTouchMoved()
	{
		if(Input.touchCount > 0)
		{
			// is Touch in the first touch
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				
				return true;
			}
		}
		
		return false;
	}
	
	bool isTouchEnded()
	{
		
		if(Input.touchCount > 0)
		{
			// is Touch in the first touch
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				
				return true;
			}
		}
		return false;
		
	}
}
