/*
 * Feeds the RCC car controller each frame. Mobile mode takes steering from tilt or held arrows,
 * ramps gas and brake, and lets Brake choose between a drift and a stop; keyboard mode maps axes
 * directly and sends space to Brake.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputSystem : MonoBehaviour
{

	public static InputSystem Instance;

	public InputType controllType;

	[HideInInspector]
	public bool left;
	[HideInInspector]
	public bool right;
	bool gas;
	bool brake;
	[Header("Accelerometer")]
	public float accelSensibility = 5f;
	public RCC_CarControllerV3 carController;

	public Transform CameraTransform;

	public bool accelInput;
	public bool arrowInput;

	public AnimationCurve ani;

	public GameObject aControll;
	public GameObject gControll;

	Vector3 curAc;

	private float motorInput;
	private float steerInput;
	float accelSmooth = 1f;
	private int handBrake;
	private bool reversing;

	float GetAxisH;
	Quaternion target;
	/// <summary>
	/// 按下一段时间的判定
	/// </summary>
	bool inputDownBrake;

	private void Awake()
	{
		Instance = this;

	}
	/// <summary>
	/// An argument of 0 selects tilt and 1 selects arrows; any other value clears both flags, so
	/// mobile steering stops updating.
	/// </summary>
	public void SwitchController(int controlType)
	{
		arrowInput = false;
		accelInput = false;
		if (controlType == ControlType.G)
		{
			aControll.SetActive(false);
			gControll.SetActive(true);
			accelInput = true;
		}
		if (controlType == ControlType.A)
		{
			aControll.SetActive(true);
			gControll.SetActive(false);
			arrowInput = true;
		}

	}
	void Start()
	{
		// This runs after Inspector values load, so play always starts in mobile mode.
		controllType = InputType.Mobile;
	}

	void Update()
	{
		if (controllType != InputType.Keyboard)
		{
			//添加箭头输入
			#region 箭头输入
			/* 设计思路:
			* 1.添加了一个是否使用箭头输入的控制机制
			* 2.当为箭头输入时,左右生效,当转角到最大时保持最大值,当左右不输入是回到初始值:0
			*/
			if (accelInput)
			{
				// A tilt of 0.4 gives 0.4 steer normally and 1.0 during a drift, when accelSmooth
				// is 2.5.
				carController.steerInput = UnityEngine.Input.acceleration.x * accelSmooth;
			}
			else if (arrowInput) 
			{
				if (left)
				{
					carController.steerInput -= Time.deltaTime * 2f;
					// Clamping to -1..0 snaps any rightward steer straight to 0; at 2 per second,
					// full lock takes half a second.
					carController.steerInput = Mathf.Clamp(carController.steerInput, -1f, 0f);
				}
				if (right)
				{
					carController.steerInput += Time.deltaTime * 2f;
					carController.steerInput = Mathf.Clamp(carController.steerInput, 0f, 1f);
				}

				if (!left && !right)
				{
					carController.steerInput = Mathf.Lerp(carController.steerInput, 0, Time.deltaTime * 5);
				}
			}

			if (gas)
			{
				carController.gasInput += Time.deltaTime * 3f;
			}

			// Brake input builds only when direction is 1 and speed is below 30, and it cancels
			// gas.
			if (brake && carController.direction == 1 && carController.CurrentSpeed < 30)
			{
				carController.brakeInput += Time.deltaTime * 5f;
				gas = false;
				carController.gasInput = 0;
			}

			carController.gasInput = Mathf.Clamp01(carController.gasInput);
			carController.brakeInput = Mathf.Clamp01(carController.brakeInput);
			#endregion
		}
		else
		{
			carController.gasInput = UnityEngine.Input.GetAxis("Vertical");
			carController.steerInput = UnityEngine.Input.GetAxis("Horizontal");

			if (UnityEngine.Input.GetKeyDown(KeyCode.Space))
				Brake(true);
			if (UnityEngine.Input.GetKeyUp(KeyCode.Space))
				Brake(false);
		}

		// Outside a drift, the 60 set by Brake falls at 15 per second to a floor of 20, reaching
		// it in about 2.7 seconds.
		if (!inputDownBrake)
		{
			carController.highspeedsteerAngle -= Time.deltaTime * 15;
			if (carController.highspeedsteerAngle < 20)
			{
				carController.highspeedsteerAngle = 20;
			}

		}
	}


	/// <summary>
	/// 漂移判定
	/// </summary>
	/// <param name="state"></param>
	public void Brake(bool state)
	{
		if (state)
		{
			// A press counts as a drift only with at least 0.05 steer and speed over 40; otherwise
			// it is a full brake.
			if (Mathf.Abs(carController.steerInput) >= 0.05f && carController.CurrentSpeed > 40)
			{
				inputDownBrake = true;
				carController.highspeedsteerAngle = 60;
				carController.brakeTorque = 1000;
				accelSmooth = 2.5f;
				RCC_Camera.Instance.targetMaxRotationDamping = 3f;
			}
			else
			{
				brake = true;
				carController.brakeInput = 1f;
			}
		}
		else
		{
			if (carController.behaviorType == RCC_CarControllerV3.BehaviorType.Drift)
			{
				carController.SetRacing();
			}
			RCC_Camera.Instance.targetMaxRotationDamping = 8f;
			inputDownBrake = false;
			carController.brakeInput = 0f;
			brake = false;
			gas = true;
			carController.brakeTorque = carController.initialBrakeTorque;
			accelSmooth = 1;

		}
	}
	public void Brake(bool state, bool guideCanDrift)
	{
		if (state)
		{
			brake = true;
			if (guideCanDrift)
			{
				carController.SetDrift();
				accelSmooth = 2.5f;
			}
			else
			{
				carController.brakeInput = 1f;
			}
		}
		else
		{

			carController.brakeInput = 0f;
			carController.SetRacing();
			brake = false;
			gas = true;
			accelSmooth = 1;
		}
	}
}
