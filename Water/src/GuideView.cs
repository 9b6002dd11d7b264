/*
 * Runs the tutorial in the scene named Guide: the player picks tilt or button steering, then goes
 * through prompt steps for steering, nitro, brake and drift. Each step sets Time.timeScale to 0 to
 * freeze play while its message shows, and sets it back to 1 once the player acts. HUD buttons on
 * GameView are switched with both raycastTarget and interactable. ForbiddenBtn clears all four of
 * them and each step re-enables only what it needs. Tilt steps cannot watch a button, so they put
 * a check into guideAction, which Update runs each frame until the check clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GuideView : PanelBase<GuideView> {

    /// <summary>
    /// Per-frame check that Update invokes while a tilt step waits for input; null means nothing is
    /// polled, and each check sets it back to null when its condition is met.
    /// </summary>
    public Action guideAction;

    public Button btnG;
    public Button btnA;

    public Image imgSelectControll;

    public Image imgHandRight;
    public Image imgHandLeft;

    public Text txtDes;

    /// <summary>
    /// Set on the first drift-step frame with steering past the dead zone, so canDift and the pause
    /// are applied once; nothing here clears it.
    /// </summary>
    bool isSet;

    /// <summary>
    /// Time of qualifying input added up by both polling checks and compared with 0.5; only
    /// CheckInputSteer resets it.
    /// </summary>
    float holdTime;

    public override void Awake()
    {
        base.Awake();

        // Outside the Guide scene the panel destroys its UI and returns before the buttons are
        // registered.
        if (SceneManager.GetActiveScene().name != "Guide")
        {
            Destroy(UIGameObject);
            return;
        }

        RegisterBtn(btnG, OnBtnGClick);
        RegisterBtn(btnA, OnBtnAClick);
    }

    public void ShowSelectControll()
    {
        UIGameObject.SetActive(true);
        imgSelectControll.gameObject.SetActive(true);
        // Freezes gameplay until a control type is picked.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Stores tilt control in the settings and the input system, hides the chooser, shows the game
    /// HUD, then starts the tilt intro.
    /// </summary>
    void OnBtnGClick()
    {
        SetManager.Instance.ControlType = ControlType.G;
        InputSystem.Instance.SwitchController(ControlType.G);

        imgSelectControll.gameObject.SetActive(false);

        GameView.Instance.ShowPanel();

        StartCoroutine(ShowGControll());
    }

    /// <summary>
    /// Same as the tilt choice, but for button control and its intro.
    /// </summary>
    void OnBtnAClick()
    {
        SetManager.Instance.ControlType = ControlType.A;
        InputSystem.Instance.SwitchController(ControlType.A);

        imgSelectControll.gameObject.SetActive(false);

        GameView.Instance.ShowPanel();

        StartCoroutine(ShowAControl());
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so the 2 s wait only advances while timeScale is above
    /// zero; afterwards play is paused and CheckInputSteer takes over polling.
    /// </summary>
    IEnumerator ShowGControll()
    {
        ForbiddenBtn();

        yield return new WaitForSeconds(2);

        Time.timeScale = 0f;

        ShowMessage("Tilt device to control direction");

        guideAction = CheckInputSteer;
    }

    /// <summary>
    /// After the same wait, points both hand images at the steer buttons, re-enables only those two
    /// and registers GameView's first-steer event for this step.
    /// </summary>
    IEnumerator ShowAControl()
    {
        ForbiddenBtn();

        yield return new WaitForSeconds(2);

        Time.timeScale = 0f;

        ShowMessage("Top to control direction");

        SetImgHandRight(true, GameView.Instance.btnSteerRight.transform);
        SetImgHandLeft(true, GameView.Instance.btnSteerLeft.transform);

        GameView.Instance.btnSteerRight.interactable = true;
        GameView.Instance.btnSteerLeft.interactable = true;

        GameView.Instance.btnSteerLeft.image.raycastTarget = true;
        GameView.Instance.btnSteerRight.image.raycastTarget = true;

        GameView.Instance.AddEventForSteerFirstInGuideScene();
    }

    void ShowMessage(string message)
    {
        txtDes.text = message;

        // The text's parent is the prompt box; other steps hide the prompt by deactivating this
        // same parent.
        txtDes.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// tran is read only when state is true, so it must be given then; when hiding, it is ignored.
    /// </summary>
    void SetImgHandRight(bool state,Transform tran=null)
    {
        if(state)
        {
            imgHandRight.gameObject.SetActive(true);

            imgHandRight.transform.position = tran.position;
        }
        else
        {
            imgHandRight.gameObject.SetActive(false);
        }
    }

    void SetImgHandLeft(bool state, Transform tran = null)
    {
        if (state)
        {
            imgHandLeft.gameObject.SetActive(true);

            imgHandLeft.transform.position = tran.position;
        }
        else
        {
            imgHandLeft.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pauses and prompts for nitro; in button mode both steer buttons are also switched off so
    /// they cannot be pressed during the pause.
    /// </summary>
    public void ShowHintForBtnFull()
    {
        Time.timeScale = 0f;

        ShowMessage("Tap to use Nitro sprint");

        if (InputSystem.Instance.gControll.activeSelf)
        {

        }
        else if(InputSystem.Instance.aControll.gameObject.activeSelf)
        {
            GameView.Instance.btnSteerLeft.image.raycastTarget = false;
            GameView.Instance.btnSteerRight.image.raycastTarget = false;

            GameView.Instance.btnSteerLeft.interactable = false;
            GameView.Instance.btnSteerRight.interactable = false;
        }
    }

    /// <summary>
    /// First nitro tap: resumes play and hides prompt and hands, then FullClick pauses again after
    /// 0.8 s of scaled time to ask for a second tap.
    /// </summary>
    public void OnFullClickOnce()
    {
        Time.timeScale = 1f;

        txtDes.transform.parent.gameObject.SetActive(false);

        SetImgHandLeft(false);
        SetImgHandRight(false);

        StartCoroutine(FullClick());
    }

    IEnumerator FullClick()
    {
        yield return new WaitForSeconds(0.8f);

        Time.timeScale = 0;

        ShowMessage("Tap again to use");

        if (InputSystem.Instance.gControll.activeSelf)
        {

        }
        else if (InputSystem.Instance.aControll.gameObject.activeSelf)
        {
            GameView.Instance.btnSteerLeft.image.raycastTarget = false;
            GameView.Instance.btnSteerRight.image.raycastTarget = false;

            GameView.Instance.btnSteerLeft.interactable = false;
            GameView.Instance.btnSteerRight.interactable = false;
        }
    }

    /// <summary>
    /// Second nitro tap: resumes play and disables every HUD button, then in button mode hands back
    /// only the two steer buttons.
    /// </summary>
    public void OnFullClickTwice()
    {
        Time.timeScale = 1f;

        txtDes.transform.parent.gameObject.SetActive(false);

        SetImgHandLeft(false);
        SetImgHandRight(false);

        ForbiddenBtn();

        if (InputSystem.Instance.aControll.activeSelf)
        {
            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerRight.image.raycastTarget = true;

            GameView.Instance.btnSteerLeft.interactable = true;
            GameView.Instance.btnSteerRight.interactable = true;
        }
        else if (InputSystem.Instance.gControll.activeSelf)
        {

        }
    }

    /// <summary>
    /// Disables everything, then enables only the brake button of the active scheme and points the
    /// right hand image at it.
    /// </summary>
    public void ShowHintForBtnBrake()
    {
        ForbiddenBtn();

        ShowMessage("Tap to brake or reserver");

        Time.timeScale = 0f;

        if (InputSystem.Instance.aControll.activeSelf)
        {
            SetImgHandRight(true,GameView.Instance.btnBrakeA1.transform);

            GameView.Instance.btnBrakeA1.interactable = true;

            GameView.Instance.btnBrakeA1.image.raycastTarget = true;
        }
        else if(InputSystem.Instance.gControll.activeSelf)
        {
            SetImgHandRight(true,GameView.Instance.btnBrakeG.transform);

            GameView.Instance.btnBrakeG.interactable = true;

            GameView.Instance.btnBrakeG.image.raycastTarget = true;
        }
    }

    /// <summary>
    /// Resumes play and switches the brake off again; in button mode steering is restored at the
    /// same time.
    /// </summary>
    public void OnBtnBrakeClick()
    {
        Time.timeScale = 1f;

        txtDes.transform.parent.gameObject.SetActive(false);

        SetImgHandRight(false);
        SetImgHandLeft(false);

        if(InputSystem.Instance.aControll.activeSelf)
        {
            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerRight.image.raycastTarget = true;

            GameView.Instance.btnSteerLeft.interactable = true;
            GameView.Instance.btnSteerRight.interactable = true;

            GameView.Instance.btnBrakeA1.interactable = false;

            GameView.Instance.btnBrakeA1.image.raycastTarget = false;
        }
        else if(InputSystem.Instance.gControll.activeSelf)
        {
            GameView.Instance.btnBrakeG.interactable = false;

            GameView.Instance.btnBrakeG.image.raycastTarget = false;
        }
    }

    /// <summary>
    /// Drift step. Button control enables left steer and brake and waits on GameView; tilt control
    /// enables brake and polls CheckInputSteerDrift.
    /// </summary>
    public void ShowHintForDrift()
    {
        Time.timeScale = 0f;

        if (InputSystem.Instance.aControll.activeSelf)
        {
            ShowMessage("Hold steering wheel and brake gently to complete drift");

            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerLeft.interactable = true;

            GameView.Instance.btnBrakeA1.image.raycastTarget = true;
            GameView.Instance.btnBrakeA1.interactable = true;

            SetImgHandRight(true,GameView.Instance.btnSteerLeft.transform);
            SetImgHandLeft(true,GameView.Instance.btnBrakeA1.transform);
        }
        else if(InputSystem.Instance.gControll.activeSelf)
        {
            ShowMessage("Tilt device and brake gently to complete drift");

            GameView.Instance.btnBrakeG.image.raycastTarget = true;
            GameView.Instance.btnBrakeG.interactable = true;

            SetImgHandLeft(true, GameView.Instance.btnBrakeG.transform);

            // Tilt mode has no steer button to watch, so CheckInputSteerDrift polls steering and
            // brake state instead.
            guideAction = CheckInputSteerDrift;
        }

        // Registered for both control schemes.
        GameView.Instance.AddEventForSteerSecondInGuideScene();
    }

    /// <summary>
    /// Ends the guide: resumes play, hides the panel and leaves every HUD button of the active
    /// scheme usable.
    /// </summary>
    public void HintOver()
    {
        Time.timeScale = 1f;

        UIGameObject.SetActive(false);

        if (InputSystem.Instance.aControll.activeSelf)
        {
            GameView.Instance.btnBrakeA1.image.raycastTarget = true;
            GameView.Instance.btnSteerLeft.image.raycastTarget = true;
            GameView.Instance.btnSteerRight.image.raycastTarget = true;

            GameView.Instance.btnBrakeA1.interactable = true;
            GameView.Instance.btnSteerLeft.interactable = true;
            GameView.Instance.btnSteerRight.interactable = true;
        }
        else if(InputSystem.Instance.gControll.activeSelf)
        {
            GameView.Instance.btnBrakeG.image.raycastTarget = true;
            GameView.Instance.btnBrakeG.interactable = true;
        }
    }

    void Update()
    {
        // Runs whichever check is current; with guideAction null this does nothing.
        guideAction?.Invoke();
    }

    void CheckInputSteerDrift()
    {
        // 0.05 is a dead zone, so smaller steer values count as no input; the first frame past it
        // enables drifting in GameView and keeps play paused.
        if (Mathf.Abs(InputSystem.Instance.carController.steerInput) > 0.05f)
        {
            if (!isSet)
            {
                GameView.Instance.canDift = true;

                Time.timeScale = 0f;

                isSet = true;
            }
           
            // Brake-held time counts only on frames where steering is also past the dead zone.
            if (GameView.Instance.btnBrakeGDown)
            {
                Time.timeScale = 0f;

                // The brake must be held for more than 0.5 s of unscaled time; holdTime is not reset
                // here, so time from an earlier step carries over.
                holdTime += TimeWJ.DeltaTime;

                if(holdTime>0.5f)
                {
                    Time.timeScale = 1f;

                    guideAction = null;
                }
            }
        }
    }

    /// <summary>
    /// holdTime grows only on frames with steering past 0.05 and is kept when steering drops, so
    /// short tilts add up: five separate 0.11 s tilts total 0.55 and finish the step.
    /// </summary>
    void CheckInputSteer()
    {
        if (Mathf.Abs(InputSystem.Instance.carController.steerInput) > 0.05f)
        {
            holdTime += TimeWJ.DeltaTime;

            if (holdTime > 0.5f)
            {
                Time.timeScale = 1f;

                txtDes.transform.parent.gameObject.SetActive(false);

                guideAction = null;

                // Cleared once the step completes.
                holdTime = 0;
            }
        }
    }

    /// <summary>
    /// Ends the button-mode steering step: resumes play, leaves only the two steer buttons usable
    /// and hides the prompt and both hands.
    /// </summary>
    public void OnBtnSteerClick()
    {
        ForbiddenBtn();

        Time.timeScale = 1;

        GameView.Instance.btnSteerLeft.image.raycastTarget = true;
        GameView.Instance.btnSteerRight.image.raycastTarget = true;

        GameView.Instance.btnSteerLeft.interactable = true;
        GameView.Instance.btnSteerRight.interactable = true;

        SetImgHandLeft(false);
        SetImgHandRight(false);

        txtDes.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns off interaction and raycast targeting for the brake and steer buttons of both schemes;
    /// callers then re-enable what their step needs.
    /// </summary>
    void ForbiddenBtn()
    {
        GameView.Instance.btnBrakeG.image.raycastTarget = false;
        GameView.Instance.btnBrakeA1.image.raycastTarget = false;
        GameView.Instance.btnSteerLeft.image.raycastTarget = false;
        GameView.Instance.btnSteerRight.image.raycastTarget = false;

        GameView.Instance.btnBrakeG.interactable = false;
        GameView.Instance.btnBrakeA1.interactable = false;
        GameView.Instance.btnSteerLeft.interactable = false;
        GameView.Instance.btnSteerRight.interactable = false;
    }
}
