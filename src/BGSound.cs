/*
 * Holds the game's audio sources on one object that persists across scenes, and exposes play and
 * stop calls for music, effects, character voices and a four-layer car engine sound. Awake keeps
 * the first instance reachable through Instance and destroys any later copy. Callers start the
 * engine layers with StartCarEngineSound, then set CurentSpeed and IsACCELARATING while driving.
 * Update turns those values into pitch and volume until StopCarEngineSound clears the flag.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {

	public AudioSource BackGroundSound;   
	public AudioSource PlayAreaSound; 	
	public AudioSource BTSound;  
	public AudioSource PoliceCarSironSound;	
	public AudioSource girl;   
	public AudioSource man;      
    public AudioSource HighAcc;        
    public AudioSource LowAcc;        
    public AudioSource HighDicc;        
    public AudioSource LowDicc;        
	public AudioSource Fire_Sound;
	public AudioSource missle_Sound;
	public AudioSource Expode_Sound;        
    bool EngineSoundOnOff=false;
    public float CurentSpeed=0f;
    public bool IsACCELARATING=false;
    public int MAXSPEED =270;

	private static BGSound instance =null;
	public static BGSound Instance { get{return instance;} }

	void Awake()
	{
		// A copy that arrives with a later scene destroys itself and returns before
		// DontDestroyOnLoad runs, so only the first object survives.
		if(instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	}


    // Use this for initialization
    void Start () {
        HighAcc.minDistance = 5;
        LowAcc.minDistance = 5;
        HighDicc.minDistance = 5;
        LowDicc.minDistance = 5;

        HighAcc.dopplerLevel = 0;
        LowAcc.dopplerLevel = 0;
        HighDicc.dopplerLevel = 0;
        LowDicc.dopplerLevel = 0;
    }



    void Update() {
        if (EngineSoundOnOff) {
            // Speed is normalized by MAXSPEED. At 135 of 270 the ratio is 0.5, which gives the low
            // layers pitch 2.5 and the high layers pitch 0.5, with HighAcc and HighDicc crossfaded
            // at 0.5 each.
            LowAcc.pitch = (CurentSpeed / MAXSPEED)*5;
            LowDicc.pitch = (CurentSpeed / MAXSPEED)*5;
            HighAcc.pitch = CurentSpeed / MAXSPEED;
            HighDicc.pitch = CurentSpeed / MAXSPEED;

            HighAcc.volume = CurentSpeed / MAXSPEED;
            HighDicc.volume = 1-(CurentSpeed / MAXSPEED);
            if (IsACCELARATING) {
                // MAXSPEED / 5 is integer division, so 270 gives 54. At speed 27 both low layers
                // sit at 0.5. Above 54 while accelerating, the low-layer volumes keep their last
                // values.
                if (CurentSpeed <= MAXSPEED / 5) {
                    LowAcc.volume = CurentSpeed / (MAXSPEED / 5);
                    LowDicc.volume = 1-(CurentSpeed / (MAXSPEED / 5));
                }
              
            }
            else {
                LowAcc.volume = 0;
                LowDicc.volume = 0;
            }
        }
    }



    public void CharacteManON()
	{
		man.Play();
	}

	public void CharacteGirlON()
	{
		girl.Play();
	}

	public void bgPlay()
	{
		BackGroundSound.Play();
	}

	public void bgStop()
	{
		BackGroundSound.Stop ();
	}


	public void PlayAreaPlay()
	{
		PlayAreaSound.Play();
	}
	
	public void PlayAreaStop()
	{
		PlayAreaSound.Stop ();
	}

	public void SironPlay()
	{
		PoliceCarSironSound.Play();
	}
	
	public void SironStop()
	{
		PoliceCarSironSound.Stop ();
	}

	public void BTEffect()
	{
		// GetInt returns 0 when the key is missing, so the click plays unless sound2 is stored as
		// 1.
		int On = PlayerPrefs.GetInt("sound2");
		
		if(On != 1)
		{
			BTSound.Play();
		}
	}

    public void StartCarEngineSound()
    {
        HighAcc.dopplerLevel = 1;
        LowAcc.dopplerLevel = 1;
        HighDicc.dopplerLevel = 1;
        LowDicc.dopplerLevel = 1;
        HighAcc.Play();
        LowAcc.Play();
        HighDicc.Play();
        LowDicc.Play();
        EngineSoundOnOff = true;

    }

    public void StopCarEngineSound()
    {
        HighAcc.dopplerLevel = 0;
        LowAcc.dopplerLevel = 0;
        HighDicc.dopplerLevel = 0;
        LowDicc.dopplerLevel = 0;
        HighAcc.Stop();
        LowAcc.Stop();
        HighDicc.Stop();
        LowDicc.Stop();
        EngineSoundOnOff = false;
    }

	public void Fire_Gun()
	{

		Fire_Sound.Play();
	}


	public void missile_Fire_Sound()
	{
		missle_Sound.Play ();
	}
	
	public void Expode()
	{
		Expode_Sound.Play ();
	}
}
