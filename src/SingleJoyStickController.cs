/*
 * Feeds a CNJoystick's drag vector into ShipController.ControlChanged each frame. It also turns
 * the turret from a second input: a mouse drag in the editor, or on devices the first touch that
 * is not the joystick finger. The joystick's events record its drag and whether it is touched, and
 * Update uses them to keep the two fingers apart. Horizontal drag is scaled to a factor that turns
 * the turret and is also raised through the static OnTurnTurret events.
 */
using UnityEngine;
using System;

public class SingleJoyStickController : MonoBehaviour
{
    #region Constants
    const float touchForce = 0.1f;
    const float touchX = 60.0f;
    const float touchY = 50.0f;
	const float turretTorque = 15.0f;
    #endregion

    public CNJoystick joystick;
    public ShipController Tank;
    public GameObject TankBody;
    private GameObject turret;
    private float turretY;
    private bool isJoystickTouch;
    private Touch joystickFinger;
    private Vector3 DragVector;
    private float PreviousY;
    private float PreviousX;
    private float DirectionX;
    private float DirectionY;
    private Tank3DSoundManager soundManager;
    private float lastVal;
    private Vector3 lastTouchPosition;
    private bool isMouseDown;

    /// <summary>
    /// Holds the fingerId claimed for turret dragging, or -1 when no finger is claimed.
    /// </summary>
    [SerializeField]
    private int myFingerId = -1;
    /// <summary>
    /// These are static, so every instance raises them to the same subscribers. The empty defaults
    /// let them be called without a null check.
    /// </summary>
    public static System.Action<float> OnTurnTurretLeft = (float a) => { };
    public static System.Action<float> OnTurnTurretRight = (float a) => { };

    #region Methods
    void OnFingerLifted()
    {
        isJoystickTouch = false;
    }
    void OnFingerTouched()
    {
        isJoystickTouch = true;
    }

    /// <summary>
    /// If the joystick reports the finger the turret had claimed, the claim is dropped, so one
    /// finger never drives both.
    /// </summary>
    void OnTouchReference(Touch joyTouch)
    {
        joystickFinger = joyTouch;
        if (myFingerId == joyTouch.fingerId)
        {
            myFingerId = -1;
        }
    }
    void OnEnable()
    {
        // Falls back to any CNJoystick in the scene. Without one, the handlers stay unsubscribed.
        if (joystick == null)
        {
            joystick = FindObjectOfType<CNJoystick>();
        }
        if (joystick == null)
        {
            return;
        }
        joystick.Moved += OnMove;
        joystick.FingerTouched += OnFingerTouched;
        joystick.FingerLifted += OnFingerLifted;
        joystick.TouchReference += OnTouchReference;
    }

    void OnDisable()
    {

        if (joystick == null)
        {
            return;
        }
        joystick.Moved -= OnMove;
        joystick.FingerTouched -= OnFingerTouched;
        joystick.FingerLifted -= OnFingerLifted;
        joystick.TouchReference -= OnTouchReference;
    }

    public void ResetControls()
    {
        OnEnable();
    }
    void OnMove(Vector3 dragVector)
    {
        DragVector = dragVector;
    }
    #endregion

    #region Unity Methods
    void Start()
    {
        turret = Tank.toFollow;
        turretY = turret.transform.rotation.eulerAngles.y;
        soundManager = FindObjectOfType<Tank3DSoundManager>();

        joystick = FindObjectOfType<CNJoystick>();
    }
    void Update()
    {
        // DragVector is sent every frame and cleared below, so a frame without a Moved event sends
        // zero input.
        Tank.ControlChanged(DragVector);
        // The move sound stops only when the Y input is unchanged from the last frame and within
        // ±0.1. Otherwise Play runs, which does not restart a sound that is already playing.
        if (lastVal == DragVector.y && lastVal < 0.1f && lastVal > -0.1f)
        {
            soundManager.Stop(Tank3DSoundManager.Sound.TankMove);
        }
        else
        {
            soundManager.Play(Tank3DSoundManager.Sound.TankMove);
        }
        lastVal = DragVector.y;
        DragVector = Vector3.zero;
        Vector3 motion = Vector3.zero;

        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                isMouseDown = true;
                lastTouchPosition = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (isMouseDown)
                    isMouseDown = false;
            }
            // In the editor, the mouse drags the turret only while the joystick is untouched. The
            // motion is the pixel change since the previous frame.
            if (isMouseDown && !isJoystickTouch)
            {
                motion = Input.mousePosition - lastTouchPosition;
                lastTouchPosition = Input.mousePosition;
            }
        }
        else
        {
            int touchCount = Input.touchCount;
            if (touchCount > 0)
            {
                // With no claim, the first touch beginning this frame that is not the joystick
                // finger is claimed, and its position becomes the drag origin.
                if (myFingerId == -1)
                {
                    for (int i = 0; i < touchCount; i++)
                    {
                        Touch t = Input.GetTouch(i);
                        if (isJoystickTouch && t.fingerId == joystickFinger.fingerId) continue;
                        if (t.phase == TouchPhase.Began)
                        {
                            isMouseDown = true;
                            lastTouchPosition = t.position;
                            myFingerId = t.fingerId;
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < touchCount; i++)
                    {
                        Touch t = Input.GetTouch(i);
                        if (isJoystickTouch && t.fingerId == joystickFinger.fingerId) continue;
                        if ((myFingerId == t.fingerId) && t.phase == TouchPhase.Ended)
                        {
                            isMouseDown = false;
                            myFingerId = -1;
                            break;
                        }
                    }
                    // A claimed finger that is gone from the touches, cancelled or its end missed,
                    // is released like an ended one.
                    if (FindMyFingerId() == -1)
                    {
                        isMouseDown = false;
                        myFingerId = -1;
                    }
                    if (myFingerId != -1)
                    {
                        // GetTouch takes an index, not a fingerId, so the claimed finger's current
                        // index is looked up.
                        Vector3 pos = Input.GetTouch(FindMyFingerId()).position;
                        motion = pos - lastTouchPosition;
                        lastTouchPosition = pos;
                    }
                }
            }
            else
            {
                isMouseDown = false;
                myFingerId = -1;
            }
        }
        // Moves of one pixel or less are ignored. The factor is the drag divided by a quarter of
        // the screen width, clamped. On a 1000-pixel screen, a 50-pixel drag gives 0.2.
        if (motion.x > 1.0f || motion.x < -1.0f)
        {
            if (motion.x > 0)
            {
                float factor = Mathf.Clamp(motion.x / (Screen.width / 4f), 0.0f, 1.0f);
				Tank.turnTurretRight(factor);
                OnTurnTurretRight(factor);
            }
            else
            {
                float factor = Mathf.Clamp(motion.x / (Screen.width / 4f), -1.0f, 0.0f);

				// The tank receives the positive magnitude, while OnTurnTurretLeft receives the
				// signed negative factor.
				Tank.turnTurretLeft (-factor);
                OnTurnTurretLeft(factor);
            }
        }
    }

    /// <summary>
    /// Returns the index of the claimed finger among this frame's touches, or -1 if it is absent.
    /// </summary>
    private int FindMyFingerId()
    {
        int n = Input.touchCount;
        for (int i = 0; i < n; ++i)
        {
            if (Input.GetTouch(i).fingerId == myFingerId)
                return i;
        }
        return -1;
    }
    #endregion
}
