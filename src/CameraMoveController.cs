/*
 * Moves the camera in three ways: DOTween tweens to fixed spots, touch panning and pinch zoom held
 * inside per-axis bounds, and a drive mode that follows and turns toward the car. The touch
 * handlers only store a pending delta, and LateUpdate applies it once per frame. After a swipe
 * ends, LateUpdate keeps easing the last delta out for a short time. SetCameraPosition sets
 * playingTween, and LateUpdate waits for DOTween to report no playing tweens before raising
 * OnCameraUp or OnCameraDown. sourcePosition and sourceRotation hold the pose that GoUp tweens
 * back to.
 */
using UnityEngine;
using DG.Tweening;
public class CameraMoveController : MonoBehaviour
{
    private static CameraMoveController _instance;
    /// <summary>
    /// Looks up the first CameraMoveController in the scene on first use and caches it; Unity's
    /// bool check also searches again if the cached object was destroyed.
    /// </summary>
    public static CameraMoveController Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<CameraMoveController>();
            }
            return _instance;
        }
    }

    public delegate void OnCameraMoveEvent();
    public event OnCameraMoveEvent OnCameraUp;
    public event OnCameraMoveEvent OnCameraDown;
    public event OnCameraMoveEvent OnCameraGoingUp;

    public bool IsCameraDown;
    public bool IsCameraUp;

    /// <summary>
    /// moveDuration is the tween length when no customTime is given; increasingSmoothingValue is
    /// the negative starting value that LateUpdate decays toward zero.
    /// </summary>
    public float swipeSpeed, moveDuration = 0.8f, increasingSmoothingValue = -2.8f;

    /// <summary>
    /// Index 0 is the minimum and index 1 the maximum; ClampMovement needs both entries on every
    /// axis.
    /// </summary>
    public float[] boundsX, boundsY, boundsZ;

    public float cameraLookSmoothing, cameraFollowSmoothing;
    public bool lookAtCar;
    public bool followCar;

    public Vector3 cameraOffset = new Vector3(100f, 450f, -500f);

    public bool playingTween = false;

    public bool canMove = true;
    public bool canBeMoved = true;

    public UnityStandardAssets.ImageEffects.Twirl twirlComponent;

    public Vector3 garageCameraPosition;
    public Vector3 officeCameraPosition;
    public Vector3 aeroCameraPosition;
    public Vector3 paintCameraPosition;
    public Vector3 dynoCameraPosition;
    public Vector3 shopCameraPosition;
    public Vector3 middlePosition;
    public Vector3 yearPosition;

    /// <summary>
    /// Returns the live position while the camera is free, and the saved source position otherwise,
    /// such as during drive mode.
    /// </summary>
    public Vector3 cameraPosition
    {
        get
        {
            if (canMove)
            {
                return transform.position;
            }
            else
            {
                return sourcePosition;
            }
        }
    }
    public Vector3 cameraRotation
    {
        get
        {
            if (canMove)
            {
                return transform.rotation.eulerAngles;
            }
            else
            {
                return sourceRotation;
            }
        }
    }

    private Vector3 deltaPosition = new Vector3();
    /// <summary>
    /// idleSmoothingTime is how many seconds the last swipe delta keeps easing out after input
    /// stops.
    /// </summary>
    private float idleSmoothingTime = 0.5f, idleSmoothingCurrentTime;
    private Vector3 lastDelta;
    private float deltaZoom;
    public Vector3 sourcePosition;
    private Vector3 sourceRotation;
    private Vector3 startPosition;
    private Vector3 startRotation;

    public bool goingUp;
    private float increasingSmoothing = 0f;

    private void Awake()
    {
        twirlComponent = GetComponent<UnityStandardAssets.ImageEffects.Twirl>();
        increasingSmoothing = increasingSmoothingValue;
        // Subscribes in Awake, so TouchControl.Instance must already resolve at this point.
        TouchControl.Instance.OnSwipe += OnSwipe;
        TouchControl.Instance.OnDrag += OnDrag;
        TouchControl.Instance.OnPinch += OnPinch;

        startPosition = transform.position;
        startRotation = transform.rotation.eulerAngles;
    }

    private void Start()
    {
        CarModelController.Instance.OnPartChangeStart += OnPartChangeStart;
        CarModelController.Instance.OnPartShown += OnPartShown;
        TouchControl.Instance.OnBackButtonPressed += OnBackButtonPressed;
    }

    private void OnBackButtonPressed()
    {
        // Quits only from the raised camera view, and only when no modal panel is open.
        if (IsCameraUp && !ModalPanelController.Instance.modalPanelObject.activeSelf)
        {
            GameController.Instance.DoEndStuff();
            Application.Quit();
        }
    }

    private void OnPartChangeStart()
    {
        canBeMoved = false;
    }

    private void OnPartShown()
    {
        canBeMoved = true;
    }

    private void OnPinch(float delta)
    {
        if (IsCameraUp)
        {
            // Only stored here; LateUpdate applies it once and then clears it.
            deltaZoom = delta * 2;
        }
    }

    private void OnDrag(GameObject g, Vector3 delta)
    {
        SwipeMove(delta);
    }

    private void OnSwipe(Vector3 delta)
    {
        SwipeMove(delta);
    }

    public void SavePosition()
    {
        sourcePosition = transform.position;
        sourceRotation = transform.rotation.eulerAngles;
    }

    public void GoUp()
    {
        // A zero sourcePosition is taken to mean no pose was saved. Passing false keeps the return
        // target from being overwritten by the current spot.
        if (sourcePosition != Vector3.zero)
        {
            goingUp = true;
            SetCameraPosition(sourcePosition, sourceRotation, false);
            OnCameraGoingUp();
            increasingSmoothing = increasingSmoothingValue;
        }
    }

    public void ResetPosition()
    {
        sourcePosition = startPosition;
        sourceRotation = startRotation;
    }

    public void GoToStartPosition()
    {
        SetCameraPosition(startPosition, startRotation, false);
    }

    private void SwipeMove(Vector3 delta)
    {
        if (IsCameraUp && TutorialController.Instance.canMoveCamera)
        {
            // Swipe x maps to world x and swipe y to forward z. Each event overwrites the pending
            // delta, so the last one in a frame wins.
            deltaPosition = new Vector3(delta.x * swipeSpeed, 0, delta.y * swipeSpeed);
        }
    }

    private void LateUpdate()
    {
        // TotalPlayingTweens counts every DOTween tween, so any other running tween also delays
        // these events.
        if (playingTween && DG.Tweening.DOTween.TotalPlayingTweens() == 0)
        {
            playingTween = false;
            // A finished tween raises "up" only when it came from GoUp with movement enabled, and
            // "down" only when movement is disabled. Preset moves have canMove true and goingUp
            // false, so they raise neither event.
            if (canMove && goingUp)
            {
                if (OnCameraUp != null)
                {
                    OnCameraUp();
                    IsCameraUp = true;
                    IsCameraDown = false;
                    goingUp = false;
                }
            }
            else if (!canMove && !goingUp)
            {
                if (OnCameraDown != null)
                {
                    OnCameraDown();
                    IsCameraDown = true;
                    IsCameraUp = false;
                }
            }
        }

        if (lookAtCar)
        {
            // The value starts at -2.8 by default and shrinks by 1% per frame. It snaps to 0 after
            // about 332 frames, so following starts slower and reaches full speed.
            increasingSmoothing *= 0.99f;

            if (increasingSmoothing > -0.1f)
            {
                increasingSmoothing = 0;
            }

            var dest = CarMoveController.Instance.transform.position;
            var offset = cameraOffset;
            // Example: at half of maxSpeed the factor is 1 + 1 = 2, so the default height of 450
            // becomes 900; at maxSpeed it becomes 1350.
            var offsetForwardCar = new Vector3(offset.x, offset.y * (1 + CarMoveController.Instance.speed * 2 / CarMoveController.Instance.maxSpeed), offset.z); // height grows with car speed
            if (followCar)
            {
                // Lerp with t = deltaTime * rate closes a fraction of the gap each frame, which
                // gives an exponential approach.
                transform.position = Vector3.Lerp(transform.position, dest + offsetForwardCar, Time.deltaTime * (cameraFollowSmoothing + increasingSmoothing));
            }

            // turn camera towards the car
            var vectorToTarget = dest - transform.position;
            var targetRotation = Quaternion.LookRotation(vectorToTarget);
            // A larger Part.totalSpeedBonus makes the camera turn toward the car more slowly.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * (cameraLookSmoothing / Part.totalSpeedBonus));
        }
        else if (!playingTween && canMove)
        {
            if (deltaZoom != 0)
            {
                // Translate moves along the camera's local forward axis. The move is skipped once
                // y sits exactly on the bound for that direction; ClampMovement writes that exact
                // value.
                if (deltaZoom < 0 && transform.position.y != boundsY[1] || deltaZoom > 0 && transform.position.y != boundsY[0])
                {
                    transform.Translate(new Vector3(0, 0, deltaZoom));
                }
                ClampMovement();
                // Zooming also moves the stored return pose, so GoUp comes back at the new zoom.
                sourcePosition = transform.position;
                deltaZoom = 0;
            }
            else if (deltaPosition != Vector3.zero)
            {
                TranslateIgnoreRotation(deltaPosition);
                // Kept so the motion can coast on after the finger stops.
                lastDelta = deltaPosition;
                idleSmoothingCurrentTime = 0;
                deltaPosition = Vector3.zero; // reset
            }
            else if (lastDelta != Vector3.zero)
            {
                idleSmoothingCurrentTime += Time.deltaTime;
                if (idleSmoothingCurrentTime > idleSmoothingTime)
                {
                    lastDelta = Vector3.zero;
                    idleSmoothingCurrentTime = 0;
                    return;
                }
                // With b and c both equal to lastDelta, the result is lastDelta * (1 - t/d)².
                // Example: at 0.25 s of 0.5 s each frame moves a quarter of lastDelta. The step is
                // not scaled by deltaTime.
                var easedDelta = EaseOut(idleSmoothingCurrentTime, lastDelta, lastDelta, idleSmoothingTime);
                TranslateIgnoreRotation(easedDelta);
            }
        }
    }

    /// <summary>
    /// Entering drive mode saves the current pose before follow starts. Leaving it calls GoUp,
    /// whose tween turns canMove back on.
    /// </summary>
    public void SetDriveCamera(bool drive)
    {
        if (drive)
        {
            canMove = false;
            SavePosition();
        }
        followCar = drive;
        lookAtCar = drive;
        // returns camera
        if (!drive)
        {
            GoUp();
        }
    }

    #region Predefined places
    public void SetGarageCameraPosition()
    {
        // Every preset keeps the current rotation, saves the current pose as the source, takes 0.5
        // s and is refused while a part change is in progress.
        SetCameraPosition(garageCameraPosition, transform.rotation.eulerAngles, true, true, false, 0.5f);
    }

    public void SetOfficeCameraPosition()
    {
        SetCameraPosition(officeCameraPosition, transform.rotation.eulerAngles, true, true, false, 0.5f);
    }

    public void SetAeroCameraPosition()
    {
        SetCameraPosition(aeroCameraPosition, transform.rotation.eulerAngles, true, true, false, 0.5f);
    }

    public void SetPaintCameraPosition()
    {
        SetCameraPosition(paintCameraPosition, transform.rotation.eulerAngles, true, true, false, 0.5f);
    }

    public void SetDynoCameraPosition()
    {
        SetCameraPosition(dynoCameraPosition, transform.rotation.eulerAngles, true, true, false, 0.5f);
    }

    public void SetShopCameraPosition()
    {
        SetCameraPosition(shopCameraPosition, transform.rotation.eulerAngles, true, true, false, 0.5f);
    }

    public void SetMiddleCameraPosition()
    {
        SetCameraPosition(middlePosition, transform.rotation.eulerAngles, true, true, false, 0.5f);
    }

    public void SetYearCameraPosition()
    {
        SetCameraPosition(yearPosition, transform.rotation.eulerAngles, true, true, false, 0.5f);
    }

    #endregion

    /// <summary>
    /// Refused while a tween plays, when the position already matches exactly, or while canBeMoved
    /// is false unless ignoreCanBeMoved is set. canMove is set before the tween so LateUpdate can
    /// choose the up or down event when it ends.
    /// </summary>
    public void SetCameraPosition(Vector3 position, Vector3 rotation, bool saveSourcePosition = true, bool canMoveCamera = true, bool ignoreCanBeMoved = false, float customTime = -1)
    {
        if (playingTween || transform.position == position)
        {
            return;
        }
        if (!canBeMoved && !ignoreCanBeMoved)
        {
            return;
        }
        float time = customTime > 0 ? customTime : moveDuration;
        canMove = canMoveCamera;
        if (saveSourcePosition)
        {
            sourcePosition = transform.position;
            sourceRotation = transform.eulerAngles;
        }
        playingTween = true;
        transform.DOMove(position, time);
        transform.DORotate(rotation, time);
    }

    public void StartTwirl()
    {
        StartCoroutine(TwirlEffect());
    }

    /// <summary>
    /// Waits one frame, then turns the twirl angle from 0 to 360 over about one second, and finally
    /// resets it to 0.
    /// </summary>
    private System.Collections.IEnumerator TwirlEffect()
    {
        float time = 0;
        yield return null;
        while (time < 1)
        {
            time += Time.deltaTime;
            twirlComponent.angle = time * 360;
            yield return null;
        }
        twirlComponent.angle = 0;
    }

    private Vector3 EaseOut(float t, Vector3 b, Vector3 c, float d)
    {
        t /= d;
        return c * t * (t - 2) + b;
    }

    /// <summary>
    /// Removes the pitch before translating so a forward pan stays level instead of diving along
    /// the view, then restores the pitch and clamps.
    /// </summary>
    private void TranslateIgnoreRotation(Vector3 delta)
    {
        var currentRotationX = transform.rotation.eulerAngles.x;
        transform.Rotate(new Vector3(-currentRotationX, 0, 0));
        transform.Translate(delta);
        transform.Rotate(new Vector3(currentRotationX, 0, 0));
        ClampMovement();
    }

    private void ClampMovement()
    {
        // Each axis is clamped on its own to the range [bounds[0], bounds[1]].
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, boundsX[0], boundsX[1]),
            Mathf.Clamp(transform.position.y, boundsY[0], boundsY[1]),
            Mathf.Clamp(transform.position.z, boundsZ[0], boundsZ[1]));
    }
}
