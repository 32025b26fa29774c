/*
 * Drives a wheel-collider car from the keyboard, touch buttons, UI levers or an on-screen
 * joystick, and turns it into a flying vehicle once the fan is deployed and speed reaches 45. Each
 * frame, Update checks the rear wheels' ground contact for dust and water and picks steering by
 * the PlayerPrefs "Input_Controllers" value. It then either drives the wheels through RunCar or,
 * while IsFlyCar is set, moves and rotates the transform directly from the joystick.
 * PlaneTakeClick toggles the fan, and collisions or triggers with CITY objects end flight and
 * restore gravity. The lever and touch methods only set flags, which RunCar reads on the next
 * frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class DriveMe : MonoBehaviour
{

    /// <summary>
    /// currentsteer is the front-wheel steer angle in degrees, written by whichever input scheme is
    /// active. speed is in km/h, set in RunCar as velocity magnitude times 3.6.
    /// </summary>
    public float currentsteer, speed;

    /// <summary>
    /// Local-space centre of mass, assigned to the Rigidbody in Start.
    /// </summary>
    public Vector3 Center;

    /// <summary>
    /// Set by the LiverDown and BreakDown UI handlers and read by RunCar alongside the up and down
    /// keys; those handlers never leave both true.
    /// </summary>
    private bool forCheck, revCheck;


       
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;

    /// <summary>
    /// Filled by GetGroundHit in DhuvadoStart and GameOverCheck; only the rear pair is read.
    /// </summary>
    WheelHit WheelHitRL;
    WheelHit WheelHitRR;
    WheelHit WheelHitFL;
    WheelHit WheelHitFR;



    /// <summary>
    /// Compared against speed, so it is in km/h; it is also sent to BGSound as MAXSPEED and divides
    /// raw m/s when steering is scaled.
    /// </summary>
    public float topSpeed = 50f;
    public float brakeTorque = 1500.0f;    
    public float maxTroque = 500.0f;
    /// <summary>
    /// Despite the name, this is a brake torque, applied while coasting or when above topSpeed.
    /// </summary>
    public float decellarationSpeed = 200f;

    public Transform JoyObject;

    /// <summary>
    /// Static, so every DriveMe instance shares it; Start resets it to false.
    /// </summary>
    public static bool IsFlyCar = false;

    public GameObject CamObject;
    /// <summary>
    /// IsFan is true while the fan is deployed. IsTriger is set by StartSkyFly 3 s after takeoff,
    /// and DestroyFan is set by FanFlag 3 s after deploy. IsMainFan is set by a Fan whose Imain is
    /// 1 and blocks takeoff.
    /// </summary>
    public bool IsFan = false;
    bool IsTriger = false;
    public bool DestroyFan = false;
    public bool IsMainFan = false;

    /// <summary>
    /// Forward flight speed in units per second, stepped by 0.8 per frame. Because the bound is
    /// checked before the step, rising from 10 goes 10.8, 11.6, 12.4 and stops above the 12
    /// maximum.
    /// </summary>
    private float MoveSkySpeed = 10f;
    private float MoveSkySpeedMax = 12f;
    private float MoveSkySpeedMin = 10f;

    public RawImage planeimg;
    public Texture planegreen, planered;

    public bool booster;    
    public GameObject[] particle;

    public GameObject[] Booster;
    private bool IsSpeedPlane = false;
    public GameObject[] brakelight;
    


    /// <summary>
    /// Its child transforms become the respawn candidates gathered by getPathForReset.
    /// </summary>
    public Transform ResetPoint;
    public List<Transform> path = new List<Transform>();
    Transform[] path_objs;
    Transform closestTransform = null;
    public ParticleSystem dust;


    /// <summary>
    /// Steer-angle endpoints for the button scheme: 30 degrees at rest, down to 5 at speed.
    /// </summary>
    float lowspeedSteer = 30.0F;
    float highspeedsteer = 5.0F;
    float currentsteer1 = 0.02f;

    /// <summary>
    /// The B flags come from the touch buttons and are read in scheme 1; leftCheck and rightCheck
    /// are read only in scheme 4.
    /// </summary>
    public bool leftCheckB, rightCheckB, leftCheck, rightCheck;
    public float speedFactor;
    public weapons Fire;
	public Transform TragetAi;

        


    // Use this for initialization
    void Start()
    {

        IsFlyCar = false;
        dust.Stop();
        foreach (GameObject go in Booster)
        {
            go.SetActive(false);
        }

        foreach(GameObject go in brakelight)
        {
            go.SetActive(false);
        }

        // A custom centre of mass changes how easily the car rolls over in turns.
        GetComponent<Rigidbody>().centerOfMass = Center;

        GameObject soundObject = GameObject.Find("forSound");
        if (soundObject)
        {
            BGSound bgsound = soundObject.GetComponent<BGSound>();
            if (bgsound)
            {
                // The cast truncates, so a topSpeed of 50.5 reaches BGSound as 50.
                bgsound.MAXSPEED = (int)topSpeed;
            }
        }

        foreach (GameObject go in particle)
        {
            go.SetActive(false);
        }

        // Builds the respawn list so ResetCar has candidates.
        getPathForReset();
    }

   



    /// <summary>
    /// GetComponentsInChildren also returns ResetPoint itself, and the filter only excludes the
    /// car's own transform, so ResetPoint becomes a candidate too.
    /// </summary>
    void getPathForReset()
    {
        path_objs = ResetPoint.GetComponentsInChildren<Transform>();
        path = new List<Transform>();

        foreach (Transform path_obj in path_objs)
        {
            if (path_obj != transform)
            {
                path_objs = ResetPoint.GetComponentsInChildren<Transform>();
                path.Add(path_obj);
            }
        }
    }


    /// <summary>
    /// Linear nearest-point search over path. If path is empty and no earlier reset picked a point,
    /// closestTransform is null and reading its position throws. Only linear velocity is cleared;
    /// angular velocity is kept.
    /// </summary>
    public void ResetCar()
    {
        float distance = 999999999.0f;
        Vector3 position = transform.position;
        foreach (Transform t in path)
        {
            float curDistance = Vector3.Distance(position, t.position);
            if (curDistance < distance)
            {
                distance = curDistance;
                closestTransform = t;
            }
        }
        transform.position = closestTransform.position;
        transform.rotation = closestTransform.rotation;
        transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }


    /// <summary>
    /// Shows the boosters, sets the green plane image and stores plane = 1, the same state
    /// PlaneTakeClick gives on deploy.
    /// </summary>
    public void ResetPlaneImage()
    {
        foreach (GameObject go in Booster)
        {
            go.SetActive(true);
        }
        planeimg.texture = planegreen;
        PlayerPrefs.SetInt("plane", 1);
    }




    // Update is called once per frame
    void Update()
    {
        // Both run before RunCar, so they see the speed computed in the previous frame.
        DhuvadoStart();
        GameOverCheck();

        // Scheme 3 steers from the joystick, 1 from keys or touch buttons with speed-scaled
        // angles, and 4 from the leftCheck/rightCheck flags.
        int numplayer = PlayerPrefs.GetInt("Input_Controllers");

        if (numplayer == 3)
        {
            // The joystick knob's local x is scaled by 20, so an offset of 1.5 gives a 30 degree
            // steer.
            float xvalue = JoyObject.transform.localPosition.x * 20;
            currentsteer = xvalue;
        }

        if (!IsFlyCar)
        {
            
            RunCar();

            // Takeoff happens once per ground phase, because IsFlyCar is set here. Braking the
            // rear wheels and zeroing their torque stops ground drive, and turning gravity off
            // lets the transform-driven flight below hold altitude. StartSkyFly is started by name
            // so the landing paths can stop it by name.
            if (IsFan && !IsMainFan && speed >= 45f)
            {
                float xvalue = JoyObject.transform.localPosition.x * 20;
                currentsteer = xvalue;
                dust.Stop();
                GetComponent<Rigidbody>().useGravity = false;
                StartCoroutine("StartSkyFly");
                IsFlyCar = true;

                RearLeftWheel.brakeTorque = (brakeTorque);
                RearRightWheel.brakeTorque = (brakeTorque);

                RearLeftWheel.motorTorque = (0);
                RearRightWheel.motorTorque = (0);
            }
        }
        else
        {
            // Flight mode: the car moves by transform, not by wheel torque.
            dust.Stop();
            currentsteer = 0;
            // IsSpeedPlane is held true by LiverDown, so the accelerator lever ramps flight speed
            // between the minimum and maximum.
            if (IsSpeedPlane)
            {
                if (MoveSkySpeed < MoveSkySpeedMax)
                {
                    MoveSkySpeed += 0.8f;
                }
            }
            else
            {
                if (MoveSkySpeed > MoveSkySpeedMin)
                {
                    MoveSkySpeed -= 0.8f;
                }
            }
            // Translate uses local forward by default, so the car flies wherever its nose points.
            transform.Translate(Vector3.forward * Time.deltaTime * MoveSkySpeed);
                       

            // Every flying frame looks up the main camera's playarea, hides the steering controls
            // and shows the joystick. A missing camera or component here throws.
            GameObject Joy = GameObject.FindWithTag("MainCamera");

            playarea current = Joy.GetComponent<playarea>();
            current.steer.enabled = false;
            current.left.enabled = false;
            current.right.enabled = false;
            current.Joystick.SetActive(true);


            float joyydouhvalue = JoyObject.transform.localPosition.x;


            // The joystick x yaws by x/2 and rolls by -x/2 degrees per frame; y pitches by -y/3.
            // For example, x = 4, y = 3 gives yaw 2, roll -2 and pitch -1 each frame.
            float joyyvalue = joyydouhvalue / 2;
            float joyyvalueneg = -joyydouhvalue / 2;

            float joyyvaluehor = JoyObject.transform.localPosition.y;
            float joyyvaluehorn = -joyyvaluehor / 3;


            transform.Rotate(joyyvaluehorn, joyyvalue, joyyvalueneg);
            // With the stick centred after IsTriger is set, pitch and roll ease back to level. The
            // target is 0 or 360, whichever is nearer, so an angle of 350 heads to 360 and moves
            // 10 degrees rather than 350.
            if (JoyObject.transform.localPosition.x == 0)
            {
                if (JoyObject.transform.localPosition.y == 0 && IsTriger)
                {
                    float temp = 0;
                    float temp2 = 0;
                    if (transform.eulerAngles.z > 180)
                        temp = 360;
                    if (transform.eulerAngles.x > 180)
                        temp2 = 360;

                    Vector3 tgt = new Vector3(temp2, transform.eulerAngles.y, temp);
                    transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, tgt, Time.deltaTime * 1.0f);
                }
            }
        }
        // A hard altitude ceiling of 40, applied on the ground and in the air.
        if (transform.position.y > 40)
        {
            transform.position = new Vector3(transform.position.x, 40f, transform.position.z);
        }
		
		
			
    }



    void RunCar()
    {
        // BGSound receives speed before it is recomputed, so it always lags by one frame.
        GameObject soundObject = GameObject.Find("forSound");
        if (soundObject)
        {
            BGSound bgsound = soundObject.GetComponent<BGSound>();
            if (bgsound)
            {
                bgsound.CurentSpeed = speed;
            }
        }

        // Converts m/s to km/h: 10 m/s gives 36.
        speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;

        // Default steer from currentsteer; schemes 4 and 1 below overwrite these angles.
        FrontLeftWheel.steerAngle = currentsteer;
        FrontRightWheel.steerAngle = currentsteer;
                       

        // The booster drives the rear wheels at a fixed 1500 torque with the brakes released,
        // ignoring topSpeed.
        if (booster)
        {
            RearLeftWheel.motorTorque = 1500;
            RearRightWheel.motorTorque = 1500;
            foreach (GameObject go in particle)
            {
                go.SetActive(true);
            }
            RearLeftWheel.brakeTorque = 0.0f;
            RearRightWheel.brakeTorque = 0.0f;
        }
        else
        {
            foreach (GameObject go in particle)
            {
                go.SetActive(false);
            }
            // While accelerating, the wheels are braked first if either rear wheel still spins
            // backwards (rpm below -1). Only after that is drive torque applied, up to topSpeed;
            // above it the car coasts against decellarationSpeed.
            if (Input.GetKey("up") || forCheck)
            {
                foreach (GameObject go in brakelight)
                {
                    go.SetActive(false);
                }
                if (RearLeftWheel.rpm < (-1.0f) || RearRightWheel.rpm < (-1.0f))
                {
                    RearLeftWheel.brakeTorque = (brakeTorque);
                    RearRightWheel.brakeTorque = (brakeTorque);
                }
                else if (speed <= topSpeed)
                {
                    RearLeftWheel.motorTorque = maxTroque;
                    RearRightWheel.motorTorque = maxTroque;
                    RearLeftWheel.brakeTorque = 0f;
                    RearRightWheel.brakeTorque = 0f;
                }
                else
                {
                    RearLeftWheel.motorTorque = 0;
                    RearRightWheel.motorTorque = 0;
                    RearLeftWheel.brakeTorque = decellarationSpeed;
                    RearRightWheel.brakeTorque = decellarationSpeed;
                }
            }
            else if (Input.GetKey("down") || revCheck)
            {
                foreach (GameObject go in brakelight)
                {
                    go.SetActive(true);
                }
                // Mirror of the forward case: the brakes hold while either rear wheel turns
                // forward (rpm above 1), then negative torque reverses the car up to topSpeed.
                if (RearLeftWheel.rpm > 1.0f || RearRightWheel.rpm > 1.0f)
                {
                    RearLeftWheel.brakeTorque = (brakeTorque);
                    RearRightWheel.brakeTorque = (brakeTorque);
                }
                else if (speed <= topSpeed)
                {
                    RearLeftWheel.motorTorque = maxTroque * -1;
                    RearRightWheel.motorTorque = maxTroque * -1;
                    RearLeftWheel.brakeTorque = 0f;
                    RearRightWheel.brakeTorque = 0f;

                }
                else
                {
                    RearLeftWheel.motorTorque = 0;
                    RearRightWheel.motorTorque = 0;
                    RearLeftWheel.brakeTorque = decellarationSpeed;
                    RearRightWheel.brakeTorque = decellarationSpeed;
                }
            }
            else
            {
                // With no input, the motor is cut and the car slows under the coasting brake
                // torque.
                foreach (GameObject go in brakelight)
                {
                    go.SetActive(false);
                }
                RearLeftWheel.motorTorque = 0;
                RearRightWheel.motorTorque = 0;
                RearLeftWheel.brakeTorque = decellarationSpeed;
                RearRightWheel.brakeTorque = decellarationSpeed;
            }
        }

        int num = PlayerPrefs.GetInt("Input_Controllers");
		
       
        if (num == 4)
        {
			

            // In scheme 4 the angle comes straight from currentsteer; with neither flag set, the
            // wheels centre and currentsteer is cleared.
            if (leftCheck)
            {
                speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
                currentsteer1 = currentsteer;
                FrontLeftWheel.steerAngle = currentsteer1;
                FrontRightWheel.steerAngle = currentsteer1;
            }
            else if (rightCheck)
            {
                speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
                currentsteer1 = currentsteer;
                FrontLeftWheel.steerAngle = currentsteer1;
                FrontRightWheel.steerAngle = currentsteer1;
            }
            else
            {
                FrontLeftWheel.steerAngle = 0;
                FrontRightWheel.steerAngle = 0;
                 currentsteer = 0f;

            }
        }
        else if (num == 1)
        {

          
            // Raw m/s divided by topSpeed, times 2.8, gives the Lerp factor, which Mathf.Lerp
            // clamps to 0..1. At 10 m/s with topSpeed 50: 0.2 × 2.8 = 0.56, so the angle is 30 +
            // (5 − 30) × 0.56 = 16 degrees. Left negates the angle.
            if (leftCheckB || Input.GetKey("left"))
            {
                speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
                speedFactor *= 2.8f;
                currentsteer = Mathf.Lerp(lowspeedSteer, highspeedsteer, speedFactor);


                FrontLeftWheel.steerAngle = currentsteer * -1;
                FrontRightWheel.steerAngle = currentsteer * -1;
            }
            else if (rightCheckB || Input.GetKey ("right"))
            {
                speedFactor = GetComponent<Rigidbody>().velocity.magnitude / topSpeed;
                speedFactor *= 2.8f;
                currentsteer = Mathf.Lerp(lowspeedSteer, highspeedsteer, speedFactor);


                FrontLeftWheel.steerAngle = currentsteer*1;
                FrontRightWheel.steerAngle = currentsteer * 1;
            }
            else
            {
                // The wheels centre, but currentsteer keeps its last value.
                FrontLeftWheel.steerAngle = 0;
                FrontRightWheel.steerAngle = 0;
            }
        }
    }

    /// <summary>
    /// The accelerator lever drives forward on the ground and also speeds up flight through
    /// IsSpeedPlane.
    /// </summary>
    public void LiverDown()
    {
        forCheck = true;
        revCheck = false;
        GameObject soundObject = GameObject.Find("forSound");
        if (soundObject)
        {
            BGSound bgsound = soundObject.GetComponent<BGSound>();
            if (bgsound)
            {
                bgsound.IsACCELARATING = true;
            }
        }


        IsSpeedPlane = true;
    }

    /// <summary>
    /// Releasing the accelerator clears every drive flag and the flight speed-up.
    /// </summary>
    public void LiverUp()
    {
        GameObject soundObject = GameObject.Find("forSound");
        if (soundObject)
        {
            BGSound bgsound = soundObject.GetComponent<BGSound>();
            if (bgsound)
            {
                bgsound.IsACCELARATING = false;
            }
        }

        forCheck = false;
        revCheck = false;
        IsSpeedPlane = false;
    }

    /// <summary>
    /// The brake lever selects reverse in RunCar; it also sets the sound's accelerating flag.
    /// </summary>
    public void BreakDown()
    {
        GameObject soundObject = GameObject.Find("forSound");
        if (soundObject)
        {
            BGSound bgsound = soundObject.GetComponent<BGSound>();
            if (bgsound)
            {
                bgsound.IsACCELARATING = true;
            }
        }


        forCheck = false;
        revCheck = true;
    }

    public void BreakUp()
    {
        GameObject soundObject = GameObject.Find("forSound");
        if (soundObject)
        {
            BGSound bgsound = soundObject.GetComponent<BGSound>();
            if (bgsound)
            {
                bgsound.IsACCELARATING = false;
            }
        }
        forCheck = false;
        revCheck = false;
    }
    /// <summary>
    /// These four handlers toggle the touch flags that scheme 1 reads in RunCar.
    /// </summary>
    public void touchDownLeft()
    {
        leftCheckB = true;
    }

    public void touchUpLeft()
    {
        leftCheckB = false;
    }
    public void touchDownRight()
    {
        rightCheckB = true;
    }

    public void touchUpRight()
    {
        rightCheckB = false;
    }


    public void RestartClick()
    {
        Application.LoadLevel("Main");
    }

    /// <summary>
    /// Game over: shows an interstitial if the "Add" object exists, freezes the body and shows the
    /// game-over canvas. Setting timeScale to 0 pauses the game. The "Main Camera" lookup is not
    /// null-checked. The water checks call this by name through Invoke.
    /// </summary>
    public void kinematicss()
    {
        
        GameObject Ad = GameObject.Find("Add");
        if (Ad)
        {
            GoogleMobileAdsDemoScript Add = Ad.GetComponent<GoogleMobileAdsDemoScript>();
            if (Add)
            {
                Add.Show_I();
            }
        }

        GetComponent<Rigidbody>().isKinematic = true;

        GameObject joyobj = GameObject.Find("Main Camera");
        playarea Joy = joyobj.GetComponent<playarea>();
        Joy.GameOverCanvas.enabled = true;

        Time.timeScale = 0;
    }

    /// <summary>
    /// The stored plane flag and its image flip on every click, separately from the fan state
    /// below.
    /// </summary>
    public void PlaneTakeClick()
    {
        int NUM = PlayerPrefs.GetInt("plane");
        if (NUM == 0)
        {
            planeimg.texture = planegreen;
            PlayerPrefs.SetInt("plane", 1);

        }
        else
        {
            planeimg.texture = planered;
            PlayerPrefs.SetInt("plane", 0);
        }
       


        if (!IsFan)
        {
            // Deploy: plays "Take 001" forward, and FanFlag arms DestroyFan after 3 s.
            gameObject.GetComponent<Animation>()["Take 001"].speed = 1.0f;
            gameObject.GetComponent<Animation>().Play("Take 001");
            IsFan = true;
            StartCoroutine("FanFlag");

            foreach (GameObject go in Booster)
            {
                go.SetActive(true);
            }

        }
        else if (IsFan)
        {
            // Retract: a speed of -1 with time set to the clip length plays the deploy clip
            // backwards from its end. Physics, ground controls and every flight flag are then
            // restored, and both coroutines are stopped.
            gameObject.GetComponent<Animation>()["Take 001"].speed = -1.0f;
            gameObject.GetComponent<Animation>()["Take 001"].time = gameObject.GetComponent<Animation>()["Take 001"].length;
            gameObject.GetComponent<Animation>().Play("Take 001");
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;

            GameObject joyobj = GameObject.FindWithTag("MainCamera");
            if (joyobj)
            {
                playarea Joy = joyobj.GetComponent<playarea>();
                if (Joy)
                {
                    Joy.ChooseControl();
                }
            }   

            IsFlyCar = false;
            IsFan = false;
            IsTriger = false;
            DestroyFan = false;
            StopCoroutine("StartSkyFly");
            StopCoroutine("FanFlag");

            foreach (GameObject go in Booster)
            {
                go.SetActive(false);
            }
        }
    }


    void OnCollisionEnter(Collision collision)
    {
        // The water check compares names, while the CITY check compares tags.
        Debug.Log(collision.gameObject.name);

        if (collision.gameObject.name == "waterrrr")
        {
            Invoke("kinematicss", 6f);
        }
        if (collision.gameObject.tag == "CITY")
        {
            // The first contact's own collider must be tagged FAN, so only hits on the fan itself
            // break it. This block clears IsFan and IsFlyCar, so the landing block below cannot
            // also run in the same collision.
            if (DestroyFan && collision.contacts[0].thisCollider.gameObject.tag == "FAN")
            {
                ContactPoint contact = collision.contacts[0];
                GameObject sparks = Instantiate(Resources.Load("Sparks"), contact.point, Quaternion.identity) as GameObject;
                Destroy(sparks, 1f);

                // Fan.ItsMe marks a main fan back on this car and hides the fan object.
                Fan fffff = collision.contacts[0].thisCollider.gameObject.GetComponentInChildren<Fan>();
                if (fffff != null)
                {
                    fffff.ItsMe();
                }

                // Only a main-fan break restores dynamic physics and shows the red image; other
                // breaks leave gravity as it was.
                if (IsMainFan)
                {
                    GetComponent<Rigidbody>().useGravity = true;
                    GetComponent<Rigidbody>().isKinematic = false;
                    planeimg.texture = planered;
                }
                IsFlyCar = false;
                IsFan = false;
                IsTriger = false;


                StopCoroutine("StartSkyFly");
                StopCoroutine("FanFlag");

                foreach (GameObject go in Booster)
                {
                    go.SetActive(false);
                }

                GameObject joyobj = GameObject.FindWithTag("MainCamera");
                if (joyobj)
                {
                    playarea Joy = joyobj.GetComponent<playarea>();
                    if (Joy)
                    {
                        Joy.ChooseControl();
                    }
                }
            }

            // Hitting a CITY object while flying after takeoff lands the car the same way a
            // PlaneTakeClick retract does, and also stores plane = 0.
            if (IsFan && IsFlyCar && IsTriger)
            {
                planeimg.texture = planered;
                PlayerPrefs.SetInt("plane", 0);
                gameObject.GetComponent<Animation>()["Take 001"].speed = -1.0f;
                gameObject.GetComponent<Animation>()["Take 001"].time = gameObject.GetComponent<Animation>()["Take 001"].length;
                gameObject.GetComponent<Animation>().Play("Take 001");
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().isKinematic = false;

                GameObject joyobj = GameObject.FindWithTag("MainCamera");
                if(joyobj)
                {
                    playarea Joy = joyobj.GetComponent<playarea>();
                    if (Joy)
                    {
                        Joy.ChooseControl();
                    }
                }

                IsFlyCar = false;
                IsFan = false;
                IsTriger = false;
                DestroyFan = false;

                StopCoroutine("StartSkyFly");
                StopCoroutine("FanFlag");

                foreach (GameObject go in Booster)
                {
                    go.SetActive(false);
                }
            }

        }
    }


    /// <summary>
    /// After 2 s, asks the main camera's playarea to run PlaneClick.
    /// </summary>
    IEnumerator Anim_play()
    {
        yield return new WaitForSeconds(2.0f);
        GameObject soundObject = GameObject.FindWithTag("MainCamera");
        playarea ss = soundObject.GetComponent<playarea>();
        if (ss)
        {
            ss.PlaneClick();
        }

        StopCoroutine("Anim_play");
    }




    /// <summary>
    /// Checkpoints are consumed on contact. A CITY trigger while flying lands the car through
    /// playarea.PlaneClick instead of playing the animation here.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "CheckPoint")
        {

            Destroy(other.gameObject);
        }

        if (other.gameObject.tag == "CITY" && IsFan && IsFlyCar && IsTriger)
        {
            GameObject soundObject = GameObject.FindWithTag("MainCamera");
            if (soundObject)
            {
                playarea ss = soundObject.GetComponent<playarea>();
                if (ss)
                {
                    ss.ChooseControl();

                    ss.PlaneClick();
                }
            }


            IsFlyCar = false;
            IsFan = false;
            IsTriger = false;
            DestroyFan = false;
            StopCoroutine("StartSkyFly");
            StopCoroutine("FanFlag");

            foreach (GameObject go in Booster)
            {
                go.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Three seconds after takeoff, non-main fans make the body kinematic for 0.1 s and then
    /// dynamic again without gravity. IsTriger then enables levelling and the CITY landing checks.
    /// </summary>
    IEnumerator StartSkyFly()
    {
        yield return new WaitForSeconds(3.0f);
        if (!IsMainFan)
        {
            dust.Stop();
            GetComponent<Rigidbody>().isKinematic = true;
            IsTriger = true;

            yield return new WaitForSeconds(0.1f);

            GetComponent<Rigidbody>().isKinematic = false;

            GetComponent<Rigidbody>().useGravity = false;

        }
    }



    /// <summary>
    /// Dust plays only when both rear wheels touch an object named "dust" above 15 km/h. If either
    /// wheel is airborne, the particle state is left unchanged.
    /// </summary>
    void DhuvadoStart()
    {
        if (RearLeftWheel.GetGroundHit(out WheelHitRL) && RearRightWheel.GetGroundHit(out WheelHitRR))
        {
            if ((WheelHitRL.collider.gameObject.name == "dust") && (WheelHitRR.collider.gameObject.name == "dust") && (speed > 15f))
            {
                dust.Play();
            }
            else
            {
                dust.Stop();
            }
        }
    }

    /// <summary>
    /// Both rear wheels on "waterrrr" schedule game over in 2 s; every frame spent on water
    /// schedules another call.
    /// </summary>
    void GameOverCheck()
    {
        if (RearLeftWheel.GetGroundHit(out WheelHitRL) && RearRightWheel.GetGroundHit(out WheelHitRR))
        {
            if ((WheelHitRL.collider.gameObject.name == "waterrrr") && (WheelHitRR.collider.gameObject.name == "waterrrr"))
            {
                Invoke("kinematicss", 2f);
            }
            
        }
    }

    /// <summary>
    /// DestroyFan stays false for 3 s after deploy, so CITY contacts in that window do not break
    /// the fan.
    /// </summary>
    IEnumerator FanFlag()
    {
        yield return new WaitForSeconds(3.0f);
        DestroyFan = true;
    }


}
