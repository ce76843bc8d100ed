/*
 * Switches the camera between gyroscope-driven rotation and touch orbiting, and maps two-finger
 * pinches onto the camera's field of view. In gyro mode, Update watches a single touch. Once that
 * touch drags farther than a fraction of the screen width, the gyro controller is disabled, the
 * object is tweened to zero z rotation, and the tween's completion callback hands control to touch
 * orbiting. Going back, EnableGyroscope tweens towards the rotation the gyro would apply, and its
 * completion callback re-enables the gyro. Each switch into touch mode, and each gyro request on a
 * device without a gyroscope, raises the static SwitchedFromGyroToTouch event.
 */
using UnityEngine;

[RequireComponent(typeof(IntGyroRotationController))]
public class IntCameraRotationController : MonoBehaviour {
    public delegate void SwitchedFromGyroToTouchEventHandler();
    public static event SwitchedFromGyroToTouchEventHandler SwitchedFromGyroToTouch;
    public AdvancedTouchOrbit touchOrbit;
    public IntGyroRotationController gyro;
    public Camera mainCamera;
    /// <summary>
    /// Used directly as the camera's field of view in degrees; ManagePinch keeps it between
    /// minPinchValue and maxPinchValue.
    /// </summary>
    public float pinchValue = 0;
    public float minPinchValue = 0;
    public float maxPinchValue = 0;
    public float pinchSpeed;
    /// <summary>
    /// The drag threshold is measured in pixels as this fraction of Screen.width; for example, 0.05
    /// on a 1080-pixel-wide screen gives 54 pixels.
    /// </summary>
    public float minDragFactrorToSwitchInputModes = 0.05f;
    public Vector3 initialPosition = Vector3.zero;
    /// <summary>
    /// Set in Awake; IntPanoramasController reads it to point touchOrbit at each newly loaded
    /// panorama.
    /// </summary>
    public static IntCameraRotationController Instance;
    public iTween.EaseType fromGyroEase = iTween.EaseType.easeInCubic;
    public float fromGyroSpeed = 0.3f;
    public iTween.EaseType fromTouchEase = iTween.EaseType.easeInQuint;
    public float fromTouchSpeed = 0.4f;
    /// <summary>
    /// Starts true, so Awake tries gyro mode first.
    /// </summary>
    private bool useGyro = true;
    /// <summary>
    /// -1 means no drag is being measured for the current touch.
    /// </summary>
    private float dragDistance = -1;
    /// <summary>
    /// (-1, -1) marks that no touch start is being tracked.
    /// </summary>
    private Vector2 beginTouchPosition;

    /// <summary>
    /// The setter does not store value itself; EnableGyro and HandleEnableTouch assign useGyro, and
    /// EnableGyro leaves it false when the device has no gyroscope.
    /// </summary>
    bool UseGyro {
        get { return useGyro; }
        set {
            if (value) {
                EnableGyro();
            } else {
                HandleEnableTouch();
            }
        }
    }

    #region Unity Events
    // Use this for initialization
    protected void Awake()
    {
        Instance = this;

        if (useGyro) {
            EnableGyro();
        } else {
            HandleEnableTouch();
        }

        // Applies the starting zoom before the first frame.
        mainCamera.fieldOfView = pinchValue;
        transform.position = initialPosition;
    }

    // Update is called once per frame
    protected void Update()
    {
        // A drag is only watched while in gyro mode and with exactly one finger down.
        if (useGyro && Input.touchCount == 1) {
            CheckDrag();
            
            if (dragDistance > minDragFactrorToSwitchInputModes * Screen.width) {
                // Clearing the start point and the distance marks this touch as used, so the tween
                // is not restarted on later frames of the same touch.
                beginTouchPosition.x = beginTouchPosition.y = -1;
                dragDistance = -1;
                // The gyro is disabled first so it stops writing to objectToRotate while the tween
                // runs.
                gyro.enabled = false;
                // fromGyroSpeed is used as the tween time in seconds. iTween calls
                // ITweenFromGyroCompleted by name on this object when the tween ends.
                iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", fromGyroSpeed, "easetype", fromGyroEase.ToString(), "oncomplete", "ITweenFromGyroCompleted"));
            }
        }

        // Pinching works in both gyro and touch mode.
        if (Input.touchCount == 2) {
            ManagePinch();
            mainCamera.fieldOfView = pinchValue;
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Without a gyroscope this does nothing, so touch mode stays on. The orbit is disabled before
    /// the tween so the two do not both drive rotation, and ITweenFromTouchCompleted enables the
    /// gyro once the tween ends.
    /// </summary>
    public void EnableGyroscope() {
        if (SystemInfo.supportsGyroscope)
        {
            touchOrbit.enabled = false;
            var camRot = gyro.GetRotationToApply().eulerAngles;
            iTween.RotateTo(gameObject, iTween.Hash("rotation", camRot, "time", fromTouchSpeed, "easetype", fromTouchEase.ToString(), "oncomplete", "ITweenFromTouchCompleted")); 
        }
    }

    /// <summary>
    /// Switches to touch immediately, without a tween.
    /// </summary>
    public void EnableTouch() {
        HandleEnableTouch();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// When no gyroscope exists, this falls back to touch and raises the event so listeners can
    /// show touch as the active mode.
    /// </summary>
    private void EnableGyro() {
        transform.position = initialPosition;
        
        if (!SystemInfo.supportsGyroscope) {
            touchOrbit.enabled = true;
            useGyro = gyro.enabled = false;

            InvokeSwitchedFromGyroToTouch();
        }
        else {
           touchOrbit.enabled = false;
           useGyro = gyro.enabled = true;
        }
    }

    /// <summary>
    /// Hands the orbit the current Euler angles. The event is raised on every call, even if touch
    /// mode was already active.
    /// </summary>
    private void HandleEnableTouch() {
        transform.position = initialPosition;
        touchOrbit.enabled = true;
        useGyro = gyro.enabled = false;
        touchOrbit.SetInitialRotation(transform.rotation.eulerAngles);
        InvokeSwitchedFromGyroToTouch();
    }

    /// <summary>
    /// Only the first touch is tracked, and distance is measured from where it began. Stationary
    /// frames leave both fields unchanged.
    /// </summary>
    private void CheckDrag() {
        var touch = Input.touches[0];
        switch (touch.phase) {
            case TouchPhase.Began:
                beginTouchPosition = touch.position;
                dragDistance = -1;
                break;
            case TouchPhase.Ended:
                beginTouchPosition.x = beginTouchPosition.y = -1;
                dragDistance = -1;
                break;
            case TouchPhase.Moved:
                // After Update resets the start to -1, later Moved frames of the same touch yield
                // -1, so the switch fires at most once per touch.
                if (beginTouchPosition.x != -1 && beginTouchPosition.y != -1) {
                    dragDistance = Mathf.Abs(Vector2.Distance(beginTouchPosition, touch.position));
                }
                else {
                    dragDistance = -1;
                }
                break;
            case TouchPhase.Canceled:
                beginTouchPosition.x = beginTouchPosition.y = -1;
                dragDistance = -1;
                break;
        }
    }

    /// <summary>
    /// Example with pinchSpeed 2: the divisor is 100/2 = 50. Fingers moving 25 pixels farther apart
    /// give 25/50 = 0.5, so the field of view drops by 0.5 degrees and the view zooms in. A
    /// pinchSpeed of 0 gives an infinite divisor, so pinching has no effect.
    /// </summary>
    private void ManagePinch() {
        // Store both touches.
        var touchZero = Input.GetTouch (0);
        var touchOne = Input.GetTouch (1);
		
        // Find the position in the previous frame of each touch.
        var touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
        var touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
		
        // Find the magnitude of the vector (the distance) between the touches in each frame.
        var prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
        var touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
		
        // Find the difference in the distances between each frame.
        var deltaMagnitudeDiff = (touchDeltaMag - prevTouchDeltaMag) / (100/pinchSpeed);
		
        // ... change the camera's field of view based on that difference.
        pinchValue = Mathf.Clamp(pinchValue - deltaMagnitudeDiff, minPinchValue, maxPinchValue);
    }

    /// <summary>
    /// Called only through the iTween "oncomplete" string, so renaming this method breaks the tween
    /// callback.
    /// </summary>
    private void ITweenFromTouchCompleted() {
        EnableGyro();
    }

    private void ITweenFromGyroCompleted() {
        HandleEnableTouch();
    }
    #endregion

    #region Static Methods
    /// <summary>
    /// Raises the event only when at least one handler is attached.
    /// </summary>
    public void InvokeSwitchedFromGyroToTouch() { if (SwitchedFromGyroToTouch != null) SwitchedFromGyroToTouch(); }
    #endregion
}
