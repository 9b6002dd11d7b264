/*
 * Drives a Unity Rigidbody car through four RCC_WheelCollider wrappers. Each FixedUpdate converts
 * speed to km/h and derives the effective gas and brake. It then computes engine RPM and rear
 * motor torque from per-gear torque curves, applies brakes, anti-roll forces, steering and the
 * optional helpers, and finally lets each wheel run its own FixedUpdateThis. Update runs the
 * gearbox, clutch and flip reset at frame rate, and the gear, direction, clutch and cutGas values
 * it writes feed the next physics step. Awake must resolve components, child transforms and the
 * centre of mass before Start applies a behavior preset and builds the curves that Engine indexes
 * by currentGear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("ValvoLor Games/Realistic Car Controller/Main/Realistic Car Controller V3")]
[RequireComponent(typeof(Rigidbody))]

//Main Script
public class RCC_CarControllerV3 : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; every force, velocity read and sleep check in this class goes through it.
    /// </summary>
    public Rigidbody rigid;
    /// <summary>
    /// Written by Engine every physics step: true when the car is still and neither steering nor
    /// gas is applied. While true, Update skips aligning the wheel meshes.
    /// </summary>
    internal bool sleepingRigid = false;

    /// <summary>
    /// When false, Update skips GearBox and Clutch, and a non-AI car is held with full handbrake
    /// and zero brake pedal.
    /// </summary>
    public bool canControl = true;
    /// <summary>
    /// Forced true in Awake for any object not tagged Player. It suppresses engine sound and crash
    /// handling, turns off ABS, TCS, ESP and the traction helper in Start, and skips the player
    /// reverse logic in GearBox.
    /// </summary>
    public bool AIController = false;

    public enum WheelType
    {
        FWD,
        RWD,
        AWD,
        BIASED
    }

    public WheelType _wheelTypeChoise = WheelType.RWD;
    [Range(0f, 100f)]
    public float biasedWheelTorque = 100;
    public bool applyEngineTorqueToExtraRearWheelColliders = true;
    [HideInInspector]
    public int currenWayPoint;

    /// <summary>
    /// Visual wheel meshes; Awake hands each one to the matching collider as its wheelModel.
    /// </summary>
    public Transform FrontLeftWheelTransform;
    public Transform FrontRightWheelTransform;
    public Transform RearLeftWheelTransform;
    public Transform RearRightWheelTransform;

    /// <summary>
    /// These four colliders carry all the physics in this class and must be assigned before Awake
    /// writes to them.
    /// </summary>
    public RCC_WheelCollider FrontLeftWheelCollider;
    public RCC_WheelCollider FrontRightWheelCollider;
    public RCC_WheelCollider RearLeftWheelCollider;
    public RCC_WheelCollider RearRightWheelCollider;
    /// <summary>
    /// Holds every RCC_WheelCollider found under the car, including any extra ones; Awake uses it
    /// to Init them all outside the garage scene.
    /// </summary>
    internal RCC_WheelCollider[] allWheelColliders;

    public Transform[] ExtraRearWheelsTransform;

    public Transform SteeringWheel;
    public enum BehaviorType
    {
        SemiArcade,
        Drift,
        Fun,
        Racing,
        Simulator,
    }

    /// <summary>
    /// Start calls the matching Set method once, in any scene except build index 0, and that method
    /// writes the field back.
    /// </summary>
    public BehaviorType behaviorType;

    /// <summary>
    /// Its world position is converted to local space and becomes rigid.centerOfMass at the end of
    /// Awake, so it must be assigned.
    /// </summary>
    public Transform COM;
    /// <summary>
    /// While false, OverTorque reports true so the motor torque is zero, and Clutch sets idleInput
    /// to 0.
    /// </summary>
    public bool engineRunning = false;
    public bool runEngineAtAwake = true;
    /// <summary>
    /// When true, reversing is never blocked; otherwise Engine allows it only after the brake is
    /// released below 5 km/h, and forbids it while braking at more than 1 m/s forward.
    /// </summary>
    public bool autoReverse = true;
    /// <summary>
    /// With full automatic (automaticGear on, semiAutomaticGear off), the gas and brake pedals swap
    /// roles in reverse, and GearBox shifts into reverse when the brake is held.
    /// </summary>
    public bool automaticGear = true;
    public bool semiAutomaticGear = false;
    private bool canGoReverseNow = false;
    /// <summary>
    /// Peak torque per driven rear wheel before the clutch, gas and torque-curve factors are
    /// multiplied in.
    /// </summary>
    public float engineTorque = 3000f;
    public float brakeTorque = 2500f;
    /// <summary>
    /// RPM targets are capped at 1.1 times this value; RevLimiter cuts gas at 1.05 times it and
    /// restores gas below 1.0 times it.
    /// </summary>
    public float maxEngineRPM = 7000f;
    /// <summary>
    /// idleInput fades from 1 at zero RPM to 0 at this RPM, which keeps the engine turning at idle.
    /// </summary>
    public float minEngineRPM = 1000f;
    [Range(0.75f, 2f)]
    public float engineInertia = 1f;

    public bool useRevLimiter = true;
    public bool useExhaustFlame = true;

    /// <summary>
    /// One curve per gear that maps rear wheel speed times direction to a torque factor.
    /// TorqueCurve rebuilds these curves whenever maxspeed changes.
    /// </summary>
    public AnimationCurve[] engineTorqueCurve;
    /// <summary>
    /// Top speed of each gear, in the same km/h scale as CurrentSpeed. It sets the RPM ratio in
    /// Engine and the shift points in GearBox.
    /// </summary>
    public float[] gearSpeed;
    /// <summary>
    /// Stiffness that couples front and rear suspension travel on the same side, resisting pitch
    /// rather than roll.
    /// </summary>
    public float antiRollVertical;

    /// <summary>
    /// Engine overwrites this every step, so the inspector value only survives through
    /// orgSteerAngle captured in Awake.
    /// </summary>
    public float steerAngle = 40;
    /// <summary>
    /// Engine lerps the limit from orgSteerAngle to this value as speed rises; for example 40 to 15
    /// with 100 km/h gives 27.5 degrees at 50 km/h, and 15 at 100 km/h or above.
    /// </summary>
    public float highspeedsteerAngle = 15;
    public float highspeedsteerAngleAtspeed = 100;
    /// <summary>
    /// Anti-roll force per axle is the left-minus-right suspension travel times this stiffness.
    /// </summary>
    public float antiRollFrontHorizontal = 5000;
    public float antiRollRearHorizontal = 5000;

    public float downForce = 25f;

    /// <summary>
    /// Speed in km/h: rigid.velocity.magnitude × 3.6, so 10 m/s reads as 36.
    /// </summary>
    public float CurrentSpeed;
    /// <summary>
    /// The maxspeed that the current torque curves were built for. Because it starts at 0, the
    /// first TorqueCurve call builds them, and later calls rebuild only when maxspeed differs.
    /// </summary>
    public float defMaxSpeed;
    /// <summary>
    /// Above this speed OverTorque removes all motor torque; TorqueCurve also spreads gear speeds
    /// up to it.
    /// </summary>
    public float maxspeed = 220;

    public int totalGears = 5;
    /// <summary>
    /// 1 forward, -1 reverse. It multiplies wheel speed in the RPM and torque formulas and decides
    /// which pedal acts as gas.
    /// </summary>
    public int direction = 1;
    public bool autoGenerateTargetSpeedsForChangingGear = true;

    /// <summary>
    /// Seconds accumulated while the car lies tipped over at low speed; ResetCar repositions the
    /// car after more than 1.
    /// </summary>
    private float resetTime;
    /// <summary>
    /// Captured in Awake before Engine first overwrites steerAngle.
    /// </summary>
    private float orgSteerAngle;

    /// <summary>
    /// Index into gearSpeed and engineTorqueCurve; reverse also uses index 0, with direction -1.
    /// </summary>
    public int currentGear = 0;

    /// <summary>
    /// True while a ChangingGear coroutine is pending. It blocks new shifts and zeroes the
    /// effective gas, and above 10 km/h it raises the clutch. OnEnable clears it in case
    /// deactivation stopped the coroutine midway.
    /// </summary>
    public bool changingGear = false;
    /// <summary>
    /// Set by StartEngine so that KillOrStartEngine ignores presses during the start sequence.
    /// </summary>
    private bool engineStarting = false;

    [HideInInspector]
    public AudioSource engineSoundOn;
    public AudioClip engineClipOn;
    /// <summary>
    /// ApplyEngineSound maps engineRPM from 0 to 7000 onto this pitch range; for example 3500 RPM
    /// gives 1.25 with the defaults.
    /// </summary>
    [Range(0.25f, 1f)]
    public float minEngineSoundPitch = 0.75f;
    [Range(1.25f, 2f)]
    public float maxEngineSoundPitch = 1.75f;
    [Range(0f, 1f)]
    public float minEngineSoundVolume = 0.05f;
    [Range(0f, 1f)]
    public float maxEngineSoundVolume = 0.85f;

    [HideInInspector]
    public AudioSource NOSSound;
    public AudioClip nosClip;
    [HideInInspector]
    public float boostInput = 1f;

    /// <summary>
    /// Created with no clip; OnCollisionEnter assigns a clip by the tag of the object hit.
    /// </summary>
    private AudioSource crashSound;
    [HideInInspector]
    public AudioSource skidSound;
    public AudioClip brakeAudio;

    public float randomizeVertices = 1f;
    public float damageRadius = 0.5f;
    private float minimumVertDistanceForDamagedMesh = 0.002f;
    public float maximumDamage = 0.5f;
    /// <summary>
    /// Impacts with a relative speed below this are ignored by OnCollisionEnter.
    /// </summary>
    private float minimumCollisionForce = 5f;
    public float damageMultiplier = 1f;

    /// <summary>
    /// Parent object created in Awake; DamageInit parents the pooled sparkles under it, so Awake
    /// has to run first.
    /// </summary>
    private GameObject allContactParticles;
    private List<ParticleSystem> contactSparkleList = new List<ParticleSystem>();
    /// <summary>
    /// Number of sparkle systems DamageInit takes from the pool, and so the most that can play at
    /// once.
    /// </summary>
    public int maximumContactSparkle = 5;

    public bool ABS = true;
    public bool TCS = true;
    public bool ESP = true;
    public bool steeringHelper = true;
    public bool tractionHelper = true;

    [Range(0.05f, 0.5f)]
    public float ABSThreshold = 0.35f;
    [Range(0.05f, 0.5f)]
    public float TCSThreshold = 0.25f;
    [Range(0f, 1f)]
    public float TCSStrength = 1f;
    [Range(0.05f, 0.5f)]
    public float ESPThreshold = 0.25f;
    [Range(0.1f, 1f)]
    public float ESPStrength = 0.5f;
    [Range(0f, 1f)]
    public float steerHelperLinearVelStrength = 0.1f;
    [Range(0f, 1f)]
    public float steerHelperAngularVelStrength = 0.1f;
    [Range(0f, 1f)]
    public float tractionHelperStrength = 0.1f;

    /// <summary>
    /// When true, ApplySteering adds driftAngle to the steer input in every gear except index 0.
    /// </summary>
    private bool applyCounterSteering = true;

    [HideInInspector]
    public float gasInput = 0;
    /// <summary>
    /// Computes on demand the same mapping SetGasInput stores in _gasinput. Its setter writes the
    /// raw gasInput.
    /// </summary>
    internal float _gasInput { get { if (((!automaticGear) || semiAutomaticGear) && !changingGear && !cutGas) { return Mathf.Clamp01(gasInput); } else if ((!changingGear) && !cutGas && (direction == 1)) { return Mathf.Clamp01(gasInput); } else if ((!changingGear) && !cutGas && (direction == -1)) { return Mathf.Clamp01(brakeInput); } else { return 0f; } } set { gasInput = value; } }
    /// <summary>
    /// Effective gas, refreshed at the start of every FixedUpdate. Engine, Clutch, the drift torque
    /// and the engine sound read it.
    /// </summary>
    private float _gasinput;

    [HideInInspector]
    public float brakeInput = 0f;
    /// <summary>
    /// Computes on demand the same mapping SetBrakeInput stores in __brakeinput. Its setter writes
    /// the raw brakeInput.
    /// </summary>
    internal float _brakeInput { get { if ((!automaticGear) || semiAutomaticGear) { return Mathf.Clamp01(brakeInput); } else if ((!cutGas) && (direction == 1)) { return Mathf.Clamp01(brakeInput); } else if ((!cutGas) && (direction == -1)) { return Mathf.Clamp01(gasInput); } else { return 0f; } } set { brakeInput = value; } }
    /// <summary>
    /// Effective brake, refreshed every FixedUpdate; Braking and the reverse gate in Engine read
    /// it.
    /// </summary>
    private float __brakeinput;

    [HideInInspector]
    public float steerInput = 0f;
    /// <summary>
    /// 0 is engaged and 1 is disengaged. Motor torque is scaled by 1 − clutch, and Clutch clamps
    /// the value to 0..1.
    /// </summary>
    [HideInInspector]
    public float clutchInput = 0f;
    /// <summary>
    /// Above 0.1, Braking switches to the rear-only handbrake and Clutch forces the clutch to 1.
    /// </summary>
    [HideInInspector]
    public float handbrakeInput = 0f;

    [HideInInspector]
    public bool cutGas = false;

    [HideInInspector]
    public float idleInput = 0f;
    [HideInInspector]
    public GameObject Flame1;
    [HideInInspector]
    public GameObject Flame2;

    /// <summary>
    /// engineRPM is a smoothed copy of rawEngineRPM; the sound, Clutch and RevLimiter read the
    /// smoothed value.
    /// </summary>
    internal float engineRPM = 0.0f;
    internal float rawEngineRPM = 0.0f;

    public MeshFilter[] deformableMeshFilters;
    public bool repairNow;
    private Vector3 localVector;
    /// <summary>
    /// Car yaw in degrees from the previous SteerHelper run, used to measure how far the car turned
    /// since then.
    /// </summary>
    private float oldRotation;
    /// <summary>
    /// Marker children that SteerHelper rotates and compares; Start creates them if they are
    /// unassigned, and only their rotation is read.
    /// </summary>
    public Transform velocityDirection;
    public Transform steeringDirection;
    /// <summary>
    /// Yaw rate in degrees per second times forward speed clamped to ±1, so it flips sign when
    /// reversing.
    /// </summary>
    public float velocityAngle;
    private float angle = 0f;
    private float angularVelo = 0f;

    // Legacy version of drifting.
    public bool overSteering;
    /// <summary>
    /// True only when the rear slip reaches the threshold and overSteering is false, so ESPCheck
    /// never brakes both axles in one step.
    /// </summary>
    public bool underSteering;
    /// <summary>
    /// 0.75 × the right-rear sideways slip while drifting above 1 km/h, otherwise 0; ApplySteering
    /// adds it to the steer input.
    /// </summary>
    internal float driftAngle;
    [HideInInspector]
    public bool driftingNow;

    public float frontCamber;
    public float rearCamber;
    /// <summary>
    /// Sum of both front wheels' sideways slip; rearSlip is the same for the rear. Both are written
    /// only while ESP runs.
    /// </summary>
    public float frontSlip;
    public float rearSlip;

    [HideInInspector]
    public Transform carHead;

    /// <summary>
    /// Handed to every wheel's Init in Awake.
    /// </summary>
    public GameObject groundParticles;

    /// <summary>
    /// Fetched from the same object in Awake. Update, ResetCar and the AIUseFull pair call it, so
    /// every car, player included, needs one.
    /// </summary>
    private RCC_AICarController aiCarController;

    /// <summary>
    /// SetRacing restores engineTorque from initialEngineTorque for non-AI cars.
    /// </summary>
    public float initialEngineTorque;
    public float initialBrakeTorque;
    public float initialMaxSpeed;
    public float initialFuel;
    public float initialMaxEngingeRPM;

    public float fullTime;

    /// <summary>
    /// Manual and semi-automatic modes pass the gas pedal through, clamped to 0..1. Full automatic
    /// uses the gas pedal forward and the brake pedal in reverse, so holding the brake after the
    /// reverse shift drives backwards. Every mode gives 0 while changingGear or cutGas is set.
    /// </summary>
    private void SetGasInput()
    {
        if ((!automaticGear) || semiAutomaticGear)
        {
            if (!changingGear && !cutGas)
                _gasinput = Mathf.Clamp01(gasInput);
            else
                _gasinput = 0f;
        }
        else if (!changingGear && !cutGas)
        {
            _gasinput = (direction == 1) ? Mathf.Clamp01(gasInput) : Mathf.Clamp01(brakeInput);
        }
        else
        {
            _gasinput = 0f;
        }
    }

    /// <summary>
    /// Manual and semi-automatic modes pass the brake through even while cutGas is set. Full
    /// automatic swaps pedals in reverse, so the gas pedal brakes a reversing car, and gives 0
    /// while cutGas is set.
    /// </summary>
    private void SetBrakeInput()
    {
        if ((!automaticGear) || semiAutomaticGear)
            __brakeinput = Mathf.Clamp01(brakeInput);
        else if (!cutGas)
            __brakeinput = (direction == 1) ? Mathf.Clamp01(brakeInput) : Mathf.Clamp01(gasInput);
        else
            __brakeinput = 0f;
    }

    /// <summary>
    /// Runs once before Start and before any physics step. It fixes rigidbody limits, wires wheel
    /// meshes to colliders, captures orgSteerAngle, finds the carHead and flame children, and
    /// splits the Player-tagged car from AI cars. The centre of mass is set last from COM.
    /// </summary>
    private void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        // Base limits for AI cars; the Player branch below lowers max angular velocity to 2 and
        // raises angular drag to 1.
        rigid.maxAngularVelocity = 6f;
        rigid.drag = .05f;
        rigid.angularDrag = 0.2f;
        allWheelColliders = GetComponentsInChildren<RCC_WheelCollider>();
        aiCarController = gameObject.GetComponent<RCC_AICarController>();
        RCC_Skidmarks skidmarksManager = FindObjectOfType(typeof(RCC_Skidmarks)) as RCC_Skidmarks;
        Transform lightTransform = transform.Find("Light");

        // In the scene named Garage, the wheels are not initialised, sounds are not created and
        // the Light child is kept.
        if (SceneManager.GetActiveScene().name != "Garage")
        {
            for (int i = 0; i < allWheelColliders.Length; i++)
                allWheelColliders[i].Init(skidmarksManager, groundParticles);

            SoundsInitialize();

            if (lightTransform)
                GameObject.Destroy(lightTransform.gameObject);
        }

        FrontLeftWheelCollider.wheelModel = FrontLeftWheelTransform;
        FrontRightWheelCollider.wheelModel = FrontRightWheelTransform;
        RearLeftWheelCollider.wheelModel = RearLeftWheelTransform;
        RearRightWheelCollider.wheelModel = RearRightWheelTransform;

        // Must be captured here, because Engine replaces steerAngle with a speed-based value from
        // the first physics step on.
        orgSteerAngle = steerAngle;

        allContactParticles = new GameObject("All Contact Particles");
        allContactParticles.transform.SetParent(transform, false);

        carHead = transform.Find("carHead").transform;

        Transform flame1 = transform.Find("Flame1");
        Transform flame2 = transform.Find("Flame2");

        if (flame2)
            Flame2 = flame2.gameObject;
        if (flame1)
            Flame1 = flame1.gameObject;

        // Only the Player-tagged object stays player-driven; every other object becomes AI, with
        // Flame1 hidden and Flame2 destroyed.
        if (gameObject.CompareTag("Player"))
        {
            rigid.maxAngularVelocity = 2f;
            rigid.angularDrag = 1f;
            if (flame1)
                Flame1.SetActive(false);
            if (flame2)
                Flame2.SetActive(false);
        }
        else
        {
            AIController = true;
            if (flame1)
                Flame1.SetActive(false);
            // Once destroyed, Flame2 cannot be used on AI cars; AIUseFull toggles only Flame1.
            if (flame2)
                GameObject.Destroy(Flame2);
        }

        rigid.centerOfMass = transform.InverseTransformPoint(COM.transform.position);

    }

    /// <summary>
    /// Coroutines do not survive deactivation, so a pending shift would otherwise leave
    /// changingGear stuck at true.
    /// </summary>
    private void OnEnable()
    {
        changingGear = false;
    }
    /// <summary>
    /// In scenes other than build index 0, applies the behavior preset, overrides aids for AI cars
    /// and creates missing direction markers. DamageInit and TorqueCurve run in every scene so that
    /// sparkles and curves exist before the first collision or physics step.
    /// </summary>
    private void Start()
    {
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            switch (behaviorType)
            {
                case BehaviorType.SemiArcade:
                    SetSemiArcade();
                    break;
                case BehaviorType.Drift:
                    SetDrift();
                    break;
                case BehaviorType.Fun:
                    SetFun();
                    break;
                case BehaviorType.Racing:
                    SetRacing();
                    break;
                case BehaviorType.Simulator:
                    SetSimulator();
                    break;
            }

            // Runs after the preset so these settings win over whatever the preset chose.
            if (AIController)
            {
                ESP = false;
                TCS = false;
                ABS = false;
                tractionHelper = false;
                steeringHelper = true;
            }
            if (!steeringDirection)
            {
                GameObject steeringDirectionGO = new GameObject("Steering Direction");
                steeringDirectionGO.transform.SetParent(transform, false);
                steeringDirection = steeringDirectionGO.transform;
                steeringDirectionGO.transform.localPosition = new Vector3(1, 2, 0);
                steeringDirectionGO.transform.localScale = new Vector3(0.1f, 0.1f, 3);
            }
            if (!velocityDirection)
            {
                GameObject velocityDirectionGO = new GameObject("Velocity Direction");
                velocityDirectionGO.transform.SetParent(transform, false);
                velocityDirection = velocityDirectionGO.transform;
                velocityDirectionGO.transform.localPosition = new Vector3(-1, 2, 0);
                velocityDirectionGO.transform.localScale = new Vector3(0.1f, 0.1f, 3);
            }
        }

        // Relies on allContactParticles, which Awake created.
        DamageInit();

        // Builds engineTorqueCurve and gearSpeed before Engine first indexes them by currentGear.
        TorqueCurve();
    }

    /// <summary>
    /// AI cars get no audio sources, which is why ApplyEngineSound and the crash handling skip
    /// them.
    /// </summary>
    private void SoundsInitialize()
    {
        if (AIController)
            return;

        engineSoundOn = RCC_CreateAudioSource.NewAudioSource(gameObject, "Engine Sound On AudioSource", 0f, 0f, 0f, engineClipOn, true, true, false);

        NOSSound = RCC_CreateAudioSource.NewAudioSource(gameObject, "NOS Sound AudioSource", 0f, 0f, 1f, nosClip, true, false, false);
        crashSound = RCC_CreateAudioSource.NewAudioSource(gameObject, "Crash Sound AudioSource", 0f, 0f, 1f, null, false, false, false);
    }

    /// <summary>
    /// Toggles the engine. A running engine stops at once; a stopped one starts through
    /// StartEngine. Presses during a start are ignored.
    /// </summary>
    public void KillOrStartEngine()
    {
        if (engineRunning && !engineStarting)
        {
            engineRunning = false;
        }
        else if (!engineStarting)
        {
            StartCoroutine(StartEngine());
        }
    }

    /// <summary>
    /// Keeps the engine off for 0.5 s, marks it running, then blocks further toggles for another
    /// 0.5 s. One WaitForSeconds instance serves both waits.
    /// </summary>
    public IEnumerator StartEngine()
    {
        WaitForSeconds halfSecond = new WaitForSeconds(0.5f);
        engineRunning = false;
        engineStarting = true;
        yield return halfSecond;
        engineRunning = true;
        yield return halfSecond;

        engineStarting = false;
    }

    /// <summary>
    /// Does nothing unless the pool holds "Contact Sparkles 1". Otherwise it takes
    /// maximumContactSparkle systems, parents them under allContactParticles and turns their
    /// emission off until CollisionParticles needs one.
    /// </summary>
    void DamageInit()
    {
        if (PoolManager.Instance.HasObject("Contact Sparkles 1"))
        {
            for (int i = 0; i < maximumContactSparkle; i++)
            {
                GameObject clone = PoolManager.Instance.GetObject("Contact Sparkles 1");
                clone.transform.position = transform.position;
                clone.transform.SetParent(allContactParticles.transform);
                contactSparkleList.Add(clone.GetComponent<ParticleSystem>());
                ParticleSystem.EmissionModule emission = clone.GetComponent<ParticleSystem>().emission;
                emission.enabled = false;
            }
        }
    }

    /// <summary>
    /// Plays the first system that is not already playing at the contact point; with all of them
    /// playing, none is moved.
    /// </summary>
    private void CollisionParticles(Vector3 contactPoint)
    {
        for (int i = 0; i < contactSparkleList.Count; i++)
        {
            if (contactSparkleList[i].isPlaying)
                continue;
            else
            {
                contactSparkleList[i].transform.position = contactPoint;
                ParticleSystem.EmissionModule emission = contactSparkleList[i].emission;
                // Re-enables the emission that DamageInit switched off.
                emission.enabled = true;
                contactSparkleList[i].Play();
                return;
            }
        }
    }

    /// <summary>
    /// Frame-rate half of the controller. GearBox and Clutch read _gasinput and the wheel speeds
    /// from the most recent physics step. ResetCar, wheel alignment and the AI timer run whether or
    /// not the car is controllable.
    /// </summary>
    private void Update()
    {
        if (canControl)
        {
            GearBox();
            Clutch();
        }
        else if (!AIController)
        {
            _gasinput = 0;
            brakeInput = 0;
            // A full handbrake makes Braking lock the rear wheels and Clutch force the clutch
            // open.
            handbrakeInput = 1;
        }

        ResetCar();

        // Wheel meshes are not realigned while the rigidbody is treated as asleep.
        if (!sleepingRigid)
        {
            FrontLeftWheelCollider.WheelAlign();
            FrontRightWheelCollider.WheelAlign();
            RearLeftWheelCollider.WheelAlign();
            RearRightWheelCollider.WheelAlign();
        }
        aiCarController.CalculateTime();
    }

    /// <summary>
    /// The order matters. Speed comes first because Engine, OverTorque and the steering limit use
    /// it. AntiRollBars refreshes each wheel's wheelHit and isGround, which DriftVariables,
    /// SteerHelper, TractionHelper and ESPCheck read later in this step; Braking runs before that,
    /// so its ABS check sees the previous step's hit. ESPCheck runs after Braking, so its torques
    /// replace the pedal brake on the wheels it sets.
    /// </summary>
    private void FixedUpdate()
    {
        // Converts m/s to km/h; for example 20 m/s gives 72.
        CurrentSpeed = rigid.velocity.magnitude * 3.6f;

        SetGasInput();
        SetBrakeInput();

        Engine();
        Braking();

        AntiRollBars();

        DriftVariables();

        RevLimiter();

        ApplySteering(FrontLeftWheelCollider);
        ApplySteering(FrontRightWheelCollider);
        if (steeringHelper)
            SteerHelper();
        if (tractionHelper)
            TractionHelper();
        if (ESP)
            ESPCheck(rigid.angularVelocity.y, FrontLeftWheelCollider.steerAngle);

        // Cheap unless maxspeed changed, for example through AIUseFull, in which case the curves
        // are rebuilt and currentGear drops to 0.
        TorqueCurve();

        if (behaviorType == BehaviorType.Drift)
        {
            if (RearLeftWheelCollider.isGround)
                rigid.AddRelativeTorque(Vector3.up * (steerInput * _gasinput * 1f), ForceMode.Acceleration);
        }
        // Each wheel runs its own per-step update only after this class has set motor, brake and
        // steer values.
        FrontLeftWheelCollider.FixedUpdateThis();
        FrontRightWheelCollider.FixedUpdateThis();
        RearLeftWheelCollider.FixedUpdateThis();
        RearRightWheelCollider.FixedUpdateThis();
    }

    /// <summary>
    /// Sets the speed-dependent steer limit and the sleep flag, updates the engine RPM and drives
    /// the two rear wheels. The reverse gate updates canGoReverseNow; GearBox reads it on the next
    /// frame. Mathf.Lerp clamps its factor, so the steer limit stays between orgSteerAngle and
    /// highspeedsteerAngle.
    /// </summary>
    private void Engine()
    {
        // Adding steer angle.
        steerAngle = Mathf.Lerp(orgSteerAngle, highspeedsteerAngle, CurrentSpeed / highspeedsteerAngleAtspeed);

        // Sleep requires the car to be still, steer and effective gas below 0.01, and angular
        // speed below 0.01.
        if (rigid.velocity.magnitude < 0.01f && Mathf.Abs(steerInput) < .01f && Mathf.Abs(_gasinput) < .01f && Mathf.Abs(rigid.angularVelocity.magnitude) < .01f)// Sleep the rigid mode if controller is not pressed for performance.
            sleepingRigid = true;
        else
            sleepingRigid = false;

        // Calculating current RPM.
        rawEngineRPM = Mathf.Clamp(Mathf.MoveTowards(rawEngineRPM, maxEngineRPM * 1.1f * Mathf.Clamp01(Mathf.Lerp(0.0f, 1.0f, ((1f - clutchInput) * (((RearLeftWheelCollider.wheelRPMToSpeed + RearRightWheelCollider.wheelRPMToSpeed) * direction / 2f) / gearSpeed[currentGear])) + ((_gasinput) * clutchInput + idleInput))), engineInertia * 100f), 0f, maxEngineRPM * 1.1f);
        // The raw target is 1.1 × maxEngineRPM × Clamp01((1 − clutch) × average rear wheel speed ×
        // direction ÷ gearSpeed[currentGear] + gas × clutch + idle). For example, clutch 0, wheel
        // speed 50 and gearSpeed 100 give 0.5 × 7700 = 3850. This line smooths toward the raw
        // value at a rate from 5 × dt near zero up to 50 × dt at max RPM; with dt 0.02 that is 0.1
        // up to 1.
        engineRPM = Mathf.Lerp(engineRPM, rawEngineRPM, (Mathf.Lerp(Time.fixedDeltaTime * 5f, Time.fixedDeltaTime * 50f, rawEngineRPM / maxEngineRPM)));

        // Blocking the reverse gear.
        if (autoReverse)
            canGoReverseNow = true;
        else if (__brakeinput < 0.1f && CurrentSpeed < 5f)
            canGoReverseNow = true;
        else if (__brakeinput > 0f && transform.InverseTransformDirection(rigid.velocity).z > 1f)
            canGoReverseNow = false;

        // Starts from full engineTorque; ApplyMotorTorque scales it by clutch, gas and the curve.
        float currentEngineTorque = engineTorque;

        // Past maxspeed, or with the engine off, no drive torque is applied, but RPM is still
        // computed above.
        if (OverTorque())
        {
            currentEngineTorque = 0f;
        }
        // Only the rear colliders receive drive torque in this method.
        ApplyMotorTorque(RearLeftWheelCollider, currentEngineTorque);
        ApplyMotorTorque(RearRightWheelCollider, currentEngineTorque);

        ApplyEngineSound(RearRightWheelCollider.wheelCollider.motorTorque);
    }

    /// <summary>
    /// Torque × (1 − clutch) × gas × curve(wheel speed × direction) × direction. For example, 3000
    /// × 1 × 1 × 0.8 gives 2400 forward; in reverse the final direction flips the sign so the wheel
    /// drives backwards, while the curve is read at the positive backward speed.
    /// </summary>
    private void ApplyMotorTorque(RCC_WheelCollider wc, float torque)
    {
        wc.wheelCollider.motorTorque = torque * (1 - clutchInput) * (_gasinput) * (engineTorqueCurve[currentGear].Evaluate(wc.wheelRPMToSpeed * direction) * direction);
    }

    /// <summary>
    /// Sums each axle's sideways slip and sets overSteering or underSteering from it. When neither
    /// axle reaches ESPThreshold it returns without touching brakes. Otherwise it brakes one axle
    /// side by side through ApplyBrakeTorque, so ABS can still release the torque.
    /// </summary>
    private void ESPCheck(float velocity, float steering)
    {
        // Calculate front and rear slips.
        frontSlip = FrontLeftWheelCollider.wheelHit.sidewaysSlip + FrontRightWheelCollider.wheelHit.sidewaysSlip;
        rearSlip = RearLeftWheelCollider.wheelHit.sidewaysSlip + RearRightWheelCollider.wheelHit.sidewaysSlip;

        // Over steering check.
        if (Mathf.Abs(frontSlip) >= ESPThreshold)
            overSteering = true;
        else
            overSteering = false;

        // Under steering check.
        if (Mathf.Abs(rearSlip) >= ESPThreshold && !overSteering)
            underSteering = true;
        else
            underSteering = false;

        // Return when neither axle is slipping.
        if (Mathf.Abs(frontSlip) < ESPThreshold && Mathf.Abs(rearSlip) < ESPThreshold)
            return;

        // Applying brake torques, according to the over/under steering conditions.

        if (underSteering)
        {
            // For example, brakeTorque 2500 × ESPStrength 0.5 × frontSlip 0.2 gives 250 on the
            // rear-left. A negative frontSlip brakes the rear-right instead, because each side
            // clamps its own sign to zero.
            ApplyBrakeTorque(RearLeftWheelCollider, brakeTorque * ESPStrength * (Mathf.Clamp(frontSlip, 0, Mathf.Infinity)));
            ApplyBrakeTorque(RearRightWheelCollider, brakeTorque * ESPStrength * (Mathf.Clamp(-frontSlip, 0, Mathf.Infinity)));
        }

        if (overSteering)
        {
            // Rear slip chooses the side: a negative sum brakes the front-left and a positive sum
            // brakes the front-right.
            ApplyBrakeTorque(FrontLeftWheelCollider, brakeTorque * ESPStrength * (Mathf.Clamp(-rearSlip, 0, Mathf.Infinity)));
            ApplyBrakeTorque(FrontRightWheelCollider, brakeTorque * ESPStrength * (Mathf.Clamp(rearSlip, 0, Mathf.Infinity)));
        }

    }

    /// <summary>
    /// Replaces the wheel's brake torque rather than adding to it. With ABS on, any torque of 1 or
    /// more is dropped to 0 while |forwardSlip| reaches ABSThreshold.
    /// </summary>
    private void ApplyBrakeTorque(RCC_WheelCollider wc, float brake)
    {
        if (ABS && Mathf.Abs(wc.wheelHit.forwardSlip) * (Mathf.Clamp01(brake)) >= ABSThreshold)
            brake = 0;

        wc.wheelCollider.brakeTorque = brake;
    }

    /// <summary>
    /// The angle is steerAngle × input, with driftAngle added outside gear index 0, then clamped to
    /// ±steerAngle. For example, a limit of 30 with input 0.5 and drift 0.3 gives 24; input 1 with
    /// drift 0.3 is clamped to 30.
    /// </summary>
    private void ApplySteering(RCC_WheelCollider wc)
    {
        if (applyCounterSteering && currentGear != 0)
            wc.wheelCollider.steerAngle = Mathf.Clamp(steerAngle * (steerInput + driftAngle), -steerAngle, steerAngle);
        else
            wc.wheelCollider.steerAngle = Mathf.Clamp(steerAngle * (steerInput), -steerAngle, steerAngle);
    }

    /// <summary>
    /// Starts the looping engine clip if needed, then eases volume toward gas × global volume ×
    /// maxEngineSoundVolume. Pitch eases toward a point between the min and max pitch chosen by
    /// engineRPM ÷ 7000, a scale that does not follow maxEngineRPM. Called from FixedUpdate, so
    /// Time.deltaTime here equals the fixed step.
    /// </summary>
    private void ApplyEngineSound(float input)
    {
        if (AIController)
            return;

        if (!engineSoundOn.isPlaying)
            engineSoundOn.Play();

        engineSoundOn.volume = Mathf.Lerp(engineSoundOn.volume, _gasinput * SetManager.Instance.SoundVolume * maxEngineSoundVolume, Time.deltaTime * 10f);
        engineSoundOn.pitch = Mathf.Lerp(engineSoundOn.pitch, Mathf.Lerp(minEngineSoundPitch, maxEngineSoundPitch, engineRPM / 7000), Time.deltaTime * 50f);
    }

    /// <summary>
    /// Above 0.1 handbrake, only the rear wheels brake, at 1.5 × brakeTorque × handbrake. Otherwise
    /// the front wheels take the full pedal torque and the rear wheels half; for example 2500 at
    /// pedal 0.6 gives 1500 front and 750 rear, before ABS.
    /// </summary>
    private void Braking()
    {
        if (handbrakeInput > .1f)
        {
            ApplyBrakeTorque(RearLeftWheelCollider, brakeTorque * 1.5f * handbrakeInput);
            ApplyBrakeTorque(RearRightWheelCollider, brakeTorque * 1.5f * handbrakeInput);
        }
        else
        {
            ApplyBrakeTorque(FrontLeftWheelCollider, brakeTorque * Mathf.Clamp(__brakeinput, 0f, 1f));
            ApplyBrakeTorque(FrontRightWheelCollider, brakeTorque * Mathf.Clamp(__brakeinput, 0f, 1f));
            ApplyBrakeTorque(RearLeftWheelCollider, (brakeTorque * Mathf.Clamp(__brakeinput, 0f, 1f)) / 2f);
            ApplyBrakeTorque(RearRightWheelCollider, (brakeTorque * Mathf.Clamp(__brakeinput, 0f, 1f)) / 2f);
        }

    }

    // Applying antiroll at both front and rear axles.
    private void AntiRollBars()
    {
        // Travel is 1 (fully extended) for a wheel off the ground. Otherwise it is the hit point's
        // depth below the wheel minus the radius, divided by suspensionDistance. These lines also
        // store isGround and wheelHit for each wheel, and later steps read them.
        float travelL = 1.0f;
        float travelR = 1.0f;
        float antiRollForce = 0.0f;

        FrontLeftWheelCollider.isGround = FrontLeftWheelCollider.wheelCollider.GetGroundHit(out FrontLeftWheelCollider.wheelHit);
        if (FrontLeftWheelCollider.isGround)
            travelL = (-FrontLeftWheelCollider.transform.InverseTransformPoint(FrontLeftWheelCollider.wheelHit.point).y - FrontLeftWheelCollider.wheelCollider.radius) / FrontLeftWheelCollider.wheelCollider.suspensionDistance;

        FrontRightWheelCollider.isGround = FrontRightWheelCollider.wheelCollider.GetGroundHit(out FrontRightWheelCollider.wheelHit);
        if (FrontRightWheelCollider.isGround)
            travelR = (-FrontRightWheelCollider.transform.InverseTransformPoint(FrontRightWheelCollider.wheelHit.point).y - FrontRightWheelCollider.wheelCollider.radius) / FrontRightWheelCollider.wheelCollider.suspensionDistance;

        // The more extended side is pulled down and the more compressed side pushed up; for
        // example travel 0.6 against 0.4 at 5000 stiffness gives 1000 N each way.
        antiRollForce = (travelL - travelR) * antiRollFrontHorizontal;

        if (FrontLeftWheelCollider.isGround)
            rigid.AddForceAtPosition(FrontLeftWheelCollider.transform.up * -antiRollForce, FrontLeftWheelCollider.transform.position);
        if (FrontRightWheelCollider.isGround)
            rigid.AddForceAtPosition(FrontRightWheelCollider.transform.up * antiRollForce, FrontRightWheelCollider.transform.position);


        float rearTravelL = 1.0f;
        float rearTravelR = 1.0f;

        RearLeftWheelCollider.isGround = RearLeftWheelCollider.wheelCollider.GetGroundHit(out RearLeftWheelCollider.wheelHit);
        if (RearLeftWheelCollider.isGround)
            rearTravelL = (-RearLeftWheelCollider.transform.InverseTransformPoint(RearLeftWheelCollider.wheelHit.point).y - RearLeftWheelCollider.wheelCollider.radius) / RearLeftWheelCollider.wheelCollider.suspensionDistance;

        RearRightWheelCollider.isGround = RearRightWheelCollider.wheelCollider.GetGroundHit(out RearRightWheelCollider.wheelHit);
        if (RearRightWheelCollider.isGround)
            rearTravelR = (-RearRightWheelCollider.transform.InverseTransformPoint(RearRightWheelCollider.wheelHit.point).y - RearRightWheelCollider.wheelCollider.radius) / RearRightWheelCollider.wheelCollider.suspensionDistance;

        antiRollForce = (rearTravelL - rearTravelR) * antiRollRearHorizontal;

        if (RearLeftWheelCollider.isGround)
            rigid.AddForceAtPosition(RearLeftWheelCollider.transform.up * -antiRollForce, RearLeftWheelCollider.transform.position);
        if (RearRightWheelCollider.isGround)
            rigid.AddForceAtPosition(RearRightWheelCollider.transform.up * antiRollForce, RearRightWheelCollider.transform.position);


        // Same rule along each side, front against rear, using antiRollVertical to resist pitch.
        float antiRollForceVert = (travelL - rearTravelL) * antiRollVertical;
        if (FrontLeftWheelCollider.isGround)
            rigid.AddForceAtPosition(FrontLeftWheelCollider.transform.up * -antiRollForceVert, FrontLeftWheelCollider.transform.position);
        if (RearLeftWheelCollider.isGround)
            rigid.AddForceAtPosition(RearLeftWheelCollider.transform.up * antiRollForceVert, RearLeftWheelCollider.transform.position);

        antiRollForceVert = (travelR - rearTravelR) * antiRollVertical;
        if (FrontRightWheelCollider.isGround)
            rigid.AddForceAtPosition(FrontRightWheelCollider.transform.up * -antiRollForceVert, FrontRightWheelCollider.transform.position);
        if (RearRightWheelCollider.isGround)
            rigid.AddForceAtPosition(RearRightWheelCollider.transform.up * antiRollForceVert, RearRightWheelCollider.transform.position);
    }

    /// <summary>
    /// Works only with all four wheels grounded, since a zero hit normal means no contact. Each
    /// call recomputes the velocityAngle field from the current yaw rate and forward motion. It
    /// eases the velocity marker toward a third of that angle, capped at ±45°, and sets the
    /// steering marker to the front-left steer angle. It then applies a yaw impulse proportional to
    /// the angle between them; for example 10° at 10 m/s forward with strength 1 gives 0.2.
    /// </summary>
    private void SteerHelper()
    {
        if (FrontLeftWheelCollider.wheelHit.normal == Vector3.zero || FrontRightWheelCollider.wheelHit.normal == Vector3.zero || RearLeftWheelCollider.wheelHit.normal == Vector3.zero || RearRightWheelCollider.wheelHit.normal == Vector3.zero)
            return; // a wheel isnt on the ground so dont realign the rigidbody velocity

        velocityAngle = rigid.angularVelocity.y * Mathf.Clamp(transform.InverseTransformDirection(rigid.velocity).z, -1f, 1f) * Mathf.Rad2Deg;

        // Velocity direction.
        velocityDirection.localRotation = Quaternion.Lerp(velocityDirection.localRotation, Quaternion.AngleAxis(Mathf.Clamp(velocityAngle / 3f, -45f, 45f), Vector3.up), Time.fixedDeltaTime * 20f);
        steeringDirection.localRotation = Quaternion.Euler(0f, FrontLeftWheelCollider.steerAngle, 0f);

        int sign = 1;
        // Compares only the y components of the two marker rotations to decide which way to turn.
        if (steeringDirection.localRotation.y > velocityDirection.localRotation.y)
        {
            sign = 1;
        }
        else
        {
            sign = -1;
        }

        float _angle = (Quaternion.Angle(velocityDirection.localRotation, steeringDirection.localRotation)) * sign;

        // Forward speed is clamped to ±10 m/s, so the impulse stops growing above that speed and
        // changes sign when reversing.
        rigid.AddRelativeTorque(Vector3.up * (_angle * (Mathf.Clamp(transform.InverseTransformDirection(rigid.velocity).z, -10f, 10f) / 500f) * steerHelperAngularVelStrength), ForceMode.VelocityChange);

        // Velocity by rotation.
        if (Mathf.Abs(oldRotation - transform.eulerAngles.y) < 10f)
        {
            var _turnadjust = (transform.eulerAngles.y - oldRotation) * (steerHelperLinearVelStrength / 2f);
            Quaternion _velRotation = Quaternion.AngleAxis(_turnadjust, Vector3.up);
            rigid.velocity = _velRotation * rigid.velocity;
        }
        oldRotation = transform.eulerAngles.y;
    }

    /// <summary>
    /// Projects velocity onto the car's plane and takes the signed slip angle, in radians, between
    /// forward and travel. When a front wheel's steer angle has the opposite sign to that slip,
    /// that wheel's sideways stiffness drops by strength × |yaw rate|; otherwise it is restored to
    /// 1. A zero velocity normalises to zero, giving angle 0 and full stiffness.
    /// </summary>
    private void TractionHelper()
    {
        Vector3 velocity = rigid.velocity;

        velocity -= transform.up * Vector3.Dot(velocity, transform.up);
        velocity.Normalize();

        angle = -Mathf.Asin(Vector3.Dot(Vector3.Cross(transform.forward, velocity), transform.up));
        angularVelo = rigid.angularVelocity.y;

        if (angle * FrontLeftWheelCollider.steerAngle < 0)
            FrontLeftWheelCollider.tractionHelpedSidewaysStiffness = 1 - Mathf.Clamp01(tractionHelperStrength * Mathf.Abs(angularVelo));
        else
            FrontLeftWheelCollider.tractionHelpedSidewaysStiffness = 1;

        if (angle * FrontRightWheelCollider.steerAngle < 0)
            FrontRightWheelCollider.tractionHelpedSidewaysStiffness = 1 - Mathf.Clamp01(tractionHelperStrength * Mathf.Abs(angularVelo));
        else
            FrontRightWheelCollider.tractionHelpedSidewaysStiffness = 1;
    }

    /// <summary>
    /// The idle input falls from 1 to 0 as engineRPM reaches minEngineRPM; for example 500 of 1000
    /// gives 0.5. Up to 10 km/h the clutch eases, at rate 50, toward a launch value: 1 with no gas,
    /// 0.2 at full gas from standstill, and 0 once the average rear wheel speed reaches 10. Faster,
    /// it eases at rate 10 toward 1 while shifting and 0 otherwise.
    /// </summary>
    private void Clutch()
    {
        // Idle input.
        if (engineRunning)
            idleInput = Mathf.Lerp(1f, 0f, engineRPM / minEngineRPM);
        else
            idleInput = 0f;

        // If vehicle can change gear, clutch input is 1, otherwise 0.
        if (CurrentSpeed <= 10 && !cutGas)
            clutchInput = Mathf.Lerp(clutchInput, Mathf.Lerp(1f, Mathf.Lerp(.2f, 0f, ((RearLeftWheelCollider.wheelRPMToSpeed + RearRightWheelCollider.wheelRPMToSpeed) / 2f) / 10f), Mathf.Abs(_gasinput)), Time.deltaTime * 50f);
        else if (!cutGas)
        {
            if (changingGear)
                clutchInput = Mathf.Lerp(clutchInput, 1f, Time.deltaTime * 10f);
            else
                clutchInput = Mathf.Lerp(clutchInput, 0f, Time.deltaTime * 10f);
        }

        // cutGas or a handbrake of 0.1 or more overrides everything above and opens the clutch
        // fully.
        if (cutGas || handbrakeInput >= .1f)
        {
            clutchInput = 1;
        }

        clutchInput = Mathf.Clamp01(clutchInput);
    }

    /// <summary>
    /// For non-AI cars in full automatic, a brake above 0.9 while below 1 m/s forward and allowed
    /// by canGoReverseNow shifts to reverse. Releasing below 0.1 while not rolling back faster than
    /// 1 m/s shifts back to forward. With 220 km/h and 5 gears, gear 0 upshifts at 0.7 × 44 = 30.8
    /// km/h, and gear 1 downshifts below 0.5 × 44 = 22, leaving a band between them.
    /// </summary>
    private void GearBox()
    {
        if (!AIController)
        {
            if (brakeInput > 0.9f && transform.InverseTransformDirection(rigid.velocity).z < 1f && canGoReverseNow && automaticGear && !semiAutomaticGear && !changingGear && direction != -1)
                StartCoroutine(ChangingGear(-1));

            if (brakeInput < 0.1f && transform.InverseTransformDirection(rigid.velocity).z > -1f && direction == -1 && !changingGear && automaticGear && !semiAutomaticGear)
                StartCoroutine(ChangingGear(0));
        }

        if (automaticGear)
        {
            // Upshifts need the front-left wheel rolling forward; in semi-automatic they are also
            // held back in reverse.
            if (currentGear < totalGears - 1 && !changingGear && CurrentSpeed >= gearSpeed[currentGear] * .7f)
            {
                if (!semiAutomaticGear && FrontLeftWheelCollider.rpm > 0)
                    StartCoroutine(ChangingGear(currentGear + 1));
                else if (semiAutomaticGear && direction != -1 && FrontLeftWheelCollider.rpm > 0)
                    StartCoroutine(ChangingGear(currentGear + 1));
            }

            if (currentGear > 0 && !changingGear && CurrentSpeed < gearSpeed[currentGear - 1] * (0.5f) && direction != -1)
            {

                StartCoroutine(ChangingGear(currentGear - 1));
            }
        }
    }

    /// <summary>
    /// Gear -1 means reverse: index 0 with direction -1; any other value sets that gear with
    /// direction 1. changingGear stays true until the coroutine resumes after its yield, and that
    /// blocks further shifts and zeroes the gas meanwhile.
    /// </summary>
    public IEnumerator ChangingGear(int gear)
    {
        changingGear = true;

        yield return 1f;

        if (gear == -1)
        {
            currentGear = 0;
            direction = -1;
        }
        else
        {
            currentGear = gear;
            direction = 1;
        }

        changingGear = false;
    }

    /// <summary>
    /// Cuts gas at 1.05 × maxEngineRPM and restores it only below 1.0 ×; for example 7000 cuts at
    /// 7350 and releases below 7000. With useRevLimiter off it only ever clears the cut.
    /// </summary>
    private void RevLimiter()
    {
        if (useRevLimiter && engineRPM >= maxEngineRPM * 1.05f)
        {
            cutGas = true;
        }
        else if (engineRPM < maxEngineRPM)
        {
            cutGas = false;
        }
    }

    /// <summary>
    /// driftAngle uses the driftingNow flag from the previous step, because the flag is recomputed
    /// afterwards; for example a slip of 0.4 gives an angle of 0.3.
    /// </summary>
    private void DriftVariables()
    {
        // Drift Angle.
        if (CurrentSpeed > 1f && driftingNow)
            driftAngle = RearRightWheelCollider.wheelHit.sidewaysSlip * .75f;
        else
            driftAngle = 0f;

        // Drifting Check, Used for Wheel Particles.
        if (RearRightWheelCollider.wheelHit.sidewaysSlip > .25f || RearRightWheelCollider.wheelHit.sidewaysSlip < -.25f)
            driftingNow = true;
        else
            driftingNow = false;
    }

    /// <summary>
    /// Counts time while the car moves below 3 m/s, is not kinematic, and is rolled between 60° and
    /// 300°, that is, more than 60° to either side. After more than 1 s it asks the AI controller
    /// to reposition the car and restarts the count.
    /// </summary>
    private void ResetCar()
    {
        if (rigid.velocity.magnitude < 3f && !rigid.isKinematic)
        {
            if (transform.eulerAngles.z < 300f && transform.eulerAngles.z > 60f)
            {
                resetTime += Time.deltaTime;
                if (resetTime > 1f)
                {
                    aiCarController.ResetPos();
                    resetTime = 0f;
                }
            }
        }
    }

    /// <summary>
    /// Ignores contactless or slow impacts and all AI cars. For the player, if the crash sound is
    /// idle, it picks a clip by the other object's tag and plays it at the global volume; only Tie,
    /// AI and Wall hits also spawn sparkles. Other tags keep the previous clip. Every qualifying
    /// player hit is counted, even while the sound is busy.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        // Returning if too low impact.
        if (collision.contacts.Length < 1 || collision.relativeVelocity.magnitude < minimumCollisionForce)
            return;

        if (!AIController)
        {
            // Playing the crash sound matching the collided object if not playing.
            if (!crashSound.isPlaying)
            {
                if (collision.gameObject.CompareTag("Mutou"))
                    crashSound.clip = RCC_Camera.Instance.carColMutou;
                else if (collision.gameObject.CompareTag("Tie"))
                {
                    crashSound.clip = RCC_Camera.Instance.carColTie;
                    CollisionParticles(collision.contacts[0].point);
                }
                else if (collision.gameObject.CompareTag("AI") || collision.gameObject.CompareTag("Wall"))
                {
                    crashSound.clip = RCC_Camera.Instance.carColCar;
                    CollisionParticles(collision.contacts[0].point);
                }
                else if (collision.gameObject.CompareTag("LuZhang"))
                    crashSound.clip = RCC_Camera.Instance.carColLuZhang;

                crashSound.volume = SetManager.Instance.SoundVolume;
                crashSound.Play();
            }

            GameMgr.Instance.gameControll.collisionNum++;
            return;
        }
    }

    /// <summary>
    /// True above maxspeed or while the engine is off; Engine then applies zero torque.
    /// </summary>
    private bool OverTorque()
    {
        if (CurrentSpeed > maxspeed || !engineRunning)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Rebuilds gear speeds and curves only when maxspeed differs from defMaxSpeed, and resets
    /// currentGear to 0 when it does. A gear count below 1 is set to 1 and the method returns
    /// without building, leaving defMaxSpeed unchanged so the next call builds. With autoGenerate
    /// off, gearSpeed must already hold totalGears entries.
    /// </summary>
    public void TorqueCurve()
    {
        if (defMaxSpeed != maxspeed)
        {
            // Check for potential exception to check the designer didnt set total gear count to 0 or below.
            if (totalGears < 1) 
            {
                Debug.LogError("You are trying to set your vehicle gear to 0 or below! Why you trying to do this???");
                totalGears = 1;
                return;
            }
            //Setup for gears
            engineTorqueCurve = new AnimationCurve[totalGears];
            currentGear = 0;
            for (int i = 0; i < engineTorqueCurve.Length; i++)
            {
                engineTorqueCurve[i] = new AnimationCurve(new Keyframe(0, 1));
            }

            if (autoGenerateTargetSpeedsForChangingGear)
            {
                gearSpeed = new float[totalGears];
            }

            // Setting up keyframes for torque curve acording to gears speed and time.
            for (int i = 0; i < totalGears; i++)
            {
                if (autoGenerateTargetSpeedsForChangingGear)
                {
                    // Gear speeds are evenly spaced up to maxspeed: with 220 and 5 gears they are
                    // 44, 88, 132, 176 and 220.
                    gearSpeed[i] = Mathf.Lerp(0, maxspeed, (float)(i + 1) / totalGears);
                }
                if (i != 0)
                {
                    // The start key replaces the single initial key. For example, gear 2 of 5 at
                    // 220 gives 0.1 at 0, 0.7 at 88, 0.1 at 132 and -3 at 264, held beyond that by
                    // the clamp wrap.
                    engineTorqueCurve[i].MoveKey(0, new Keyframe(0, Mathf.Lerp(.25f, 0f, ((float)(i + 1) / (float)totalGears))));
                    engineTorqueCurve[i].AddKey(Mathf.Lerp(0, maxspeed / 1f, (float)i / (float)totalGears), Mathf.Lerp(1f, .25f, (float)i / (float)totalGears));
                    engineTorqueCurve[i].AddKey(gearSpeed[i], .1f);
                    engineTorqueCurve[i].AddKey(gearSpeed[i] * 2, -3f);

                    engineTorqueCurve[i].postWrapMode = WrapMode.Clamp;
                }
                else
                {
                    // The first gear pulls fully up to a third of its speed and falls to 0 at its
                    // top speed.
                    engineTorqueCurve[i].MoveKey(0, new Keyframe(0, 1f));
                    engineTorqueCurve[i].AddKey(gearSpeed[i] / 3, 1f);
                    engineTorqueCurve[i].AddKey(gearSpeed[i], 0f);
                    engineTorqueCurve[i].postWrapMode = WrapMode.Clamp;
                }
                defMaxSpeed = maxspeed;
            }
        }
    }

    /// <summary>
    /// Effects
    /// </summary>
    public void AIUseFull()
    {
        // Raises speed by 30, rev limit by 1500 and torque by 3000, and mirrors the speed to the
        // AI controller. The next physics step rebuilds the curves and drops to gear 0.
        // AIUseFullOver subtracts the same amounts, so the two must be called in pairs.
        maxspeed = maxspeed + 30;
        aiCarController.maximumSpeed = maxspeed;
        maxEngineRPM = maxEngineRPM + 1500;
        engineTorque = engineTorque + 3000;
        Flame1.SetActive(true);
    }

    public void AIUseFullOver()
    {
        maxspeed = maxspeed - 30;
        aiCarController.maximumSpeed = maxspeed;
        maxEngineRPM = maxEngineRPM - 1500;
        engineTorque = engineTorque - 3000;
        Flame1.SetActive(false);
    }

    /// <summary>
    /// Applies drift wheel settings and disables ABS, ESP and TCS. It sets the high-speed steer
    /// limit to 40, raises engine torque to at least 5000 and anti-roll to at least 3500, and
    /// enables counter-steering.
    /// </summary>
    public void SetDrift()
    {
        FrontRightWheelCollider.SetDrift();
        FrontLeftWheelCollider.SetDrift();
        RearRightWheelCollider.SetDrift();
        RearLeftWheelCollider.SetDrift();

        steeringHelper = false;
        tractionHelper = true;
        steeringHelper = true;

        ABS = false;
        ESP = false;
        TCS = false;

        highspeedsteerAngle = 40;
        highspeedsteerAngleAtspeed = Mathf.Clamp(highspeedsteerAngleAtspeed, 100, maxspeed);

        applyCounterSteering = true;

        engineTorque = Mathf.Clamp(engineTorque, 5000f, Mathf.Infinity);

        antiRollFrontHorizontal = Mathf.Clamp(antiRollFrontHorizontal, 3500, Mathf.Infinity);
        antiRollRearHorizontal = Mathf.Clamp(antiRollRearHorizontal, 3500, Mathf.Infinity);

        behaviorType = BehaviorType.Drift;
    }

    /// <summary>
    /// Enables every aid and raises the helper strengths to at least 0.25 and the anti-roll
    /// stiffness to at least 10000. Player cars get engineTorque back from initialEngineTorque.
    /// </summary>
    public void SetRacing()
    {
        FrontRightWheelCollider.SetRacing();
        FrontLeftWheelCollider.SetRacing();
        RearRightWheelCollider.SetRacing();
        RearLeftWheelCollider.SetRacing();


        steeringHelper = true;
        tractionHelper = true;

        ABS = true;
        ESP = true;
        TCS = true;

        if (!AIController)
        {
            engineTorque = initialEngineTorque;
        }
        
        steerHelperLinearVelStrength = Mathf.Clamp(steerHelperLinearVelStrength, .25f, 1f);
        steerHelperAngularVelStrength = Mathf.Clamp(steerHelperAngularVelStrength, .25f, 1f);
        tractionHelperStrength = Mathf.Clamp(tractionHelperStrength, .25f, 1f);

        antiRollFrontHorizontal = Mathf.Clamp(antiRollFrontHorizontal, 10000f, Mathf.Infinity);
        antiRollRearHorizontal = Mathf.Clamp(antiRollRearHorizontal, 10000f, Mathf.Infinity);

        behaviorType = BehaviorType.Racing;
    }

    /// <summary>
    /// Disables ABS, ESP and TCS and fixes the angular steer helper at exactly 1. It keeps the
    /// high-speed steer limit between 30 and 50 and raises anti-roll to at least 50000.
    /// </summary>
    public void SetFun()
    {
        FrontRightWheelCollider.SetFun();
        FrontLeftWheelCollider.SetFun();
        RearRightWheelCollider.SetFun();
        RearLeftWheelCollider.SetFun();

        steeringHelper = true;
        tractionHelper = true;

        ABS = false;
        ESP = false;
        TCS = false;

        steerHelperLinearVelStrength = Mathf.Clamp(steerHelperLinearVelStrength, .5f, 1f);
        steerHelperAngularVelStrength = Mathf.Clamp(steerHelperAngularVelStrength, 1f, 1f);
        highspeedsteerAngle = Mathf.Clamp(highspeedsteerAngle, 30f, 50f);
        highspeedsteerAngleAtspeed = Mathf.Clamp(highspeedsteerAngleAtspeed, 100f, maxspeed);

        antiRollFrontHorizontal = Mathf.Clamp(antiRollFrontHorizontal, 50000f, Mathf.Infinity);
        antiRollRearHorizontal = Mathf.Clamp(antiRollRearHorizontal, 50000f, Mathf.Infinity);

        behaviorType = BehaviorType.Fun;
    }

    /// <summary>
    /// Like SetFun, but it also raises the traction helper to at least 0.25 and anti-roll to at
    /// least 10000.
    /// </summary>
    public void SetSemiArcade()
    {
        FrontRightWheelCollider.SetSemiArcade();
        FrontLeftWheelCollider.SetSemiArcade();
        RearRightWheelCollider.SetSemiArcade();
        RearLeftWheelCollider.SetSemiArcade();

        steeringHelper = true;
        tractionHelper = true;

        ABS = false;
        ESP = false;
        TCS = false;

        steerHelperLinearVelStrength = Mathf.Clamp(steerHelperLinearVelStrength, .5f, 1f);
        steerHelperAngularVelStrength = Mathf.Clamp(steerHelperAngularVelStrength, 1f, 1f);
        tractionHelperStrength = Mathf.Clamp(tractionHelperStrength, .25f, 1f);

        antiRollFrontHorizontal = Mathf.Clamp(antiRollFrontHorizontal, 10000f, Mathf.Infinity);
        antiRollRearHorizontal = Mathf.Clamp(antiRollRearHorizontal, 10000f, Mathf.Infinity);

        behaviorType = BehaviorType.SemiArcade;
    }

    /// <summary>
    /// Leaves every aid flag as it was; it only applies simulator wheel settings and raises
    /// anti-roll to at least 2500.
    /// </summary>
    public void SetSimulator()
    {
        FrontRightWheelCollider.SetSimulator();
        FrontLeftWheelCollider.SetSimulator();
        RearRightWheelCollider.SetSimulator();
        RearLeftWheelCollider.SetSimulator();

        antiRollFrontHorizontal = Mathf.Clamp(antiRollFrontHorizontal, 2500, Mathf.Infinity);
        antiRollRearHorizontal = Mathf.Clamp(antiRollRearHorizontal, 2500, Mathf.Infinity);

        behaviorType = BehaviorType.Simulator;
    }

    /// <summary>
    /// True releases all four brakes; false sets 10000 brake torque on each wheel, written straight
    /// to the colliders without the ABS check.
    /// </summary>
    public void Run(bool run)
    {
        if (run)
        {
            FrontLeftWheelCollider.wheelCollider.brakeTorque = 0;
            FrontRightWheelCollider.wheelCollider.brakeTorque = 0;
            RearLeftWheelCollider.wheelCollider.brakeTorque = 0;
            RearRightWheelCollider.wheelCollider.brakeTorque = 0;
        }
        else
        {
            FrontLeftWheelCollider.wheelCollider.brakeTorque = 10000f;
            FrontRightWheelCollider.wheelCollider.brakeTorque = 10000f;
            RearLeftWheelCollider.wheelCollider.brakeTorque = 10000f;
            RearRightWheelCollider.wheelCollider.brakeTorque = 10000f;
        }
    }
}
