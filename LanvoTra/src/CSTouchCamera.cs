/*
 * Drives a persistent camera in the LOBBY and GUILDAREA scenes from touch input: one finger drags
 * it across its local plane, and two fingers pinch to scale field of view or orthographic size
 * within HEIGHT_MIN..HEIGHT_MAX and twist to orbit around a point ahead of the camera, kept within
 * ±45° of a reference direction. LateUpdate does all touch handling and carries previous finger
 * positions between frames in oldTouchPositions, where null means a slot must be re-seeded before
 * deltas are taken. LeanTween drives the zoom and tilt intros, a spring bounce at minimum zoom and
 * a pull back toward CenterPos. InitCamerValue sets the reference direction; until it runs,
 * standardDirection is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSTouchCamera : MonoBehaviour
{
    Transform _transform;
    Camera _camera;
    public bool ActiveCameraTouch;

    public float perspectiveZoomSpeed = 350.0f;  // 줌동기화 확대(350.0f)

    public float MobileMoveSpeed = 18.0f;
    public float MoveSpeed = 0.05f;
    /// <summary>
    /// These bounds apply to fieldOfView or orthographicSize, whichever the camera uses, not to a
    /// world height; BoundCamera aims at HEIGHT_MIN + 4.5 and BackBoundCamera divides the zoom by
    /// HEIGHT_MAX.
    /// </summary>
    public float HEIGHT_MIN = 9.8f;
    public float HEIGHT_MAX = 40.0f;
    private Vector3 Velocity = Vector3.zero;

    private float fVelocity;

    private float turnAngleDelta;
    private float turnAngle;
    /// <summary>
    /// A per-frame twist larger than minTurnAngle degrees is multiplied by this (about 1.57);
    /// smaller twists are dropped as jitter.
    /// </summary>
    float pinchTurnRatio = Mathf.PI / 2;
    float minTurnAngle = 0.25f;
    /// <summary>
    /// Horizontal reference direction that the twist limit is measured from; currentDirection is
    /// the camera's flattened backward direction each rotation frame.
    /// </summary>
    Vector3 standardDirection = Vector3.zero;
    Vector3 currentDirection = Vector3.zero;

    // 카메라 회전 제한
    float LimitAngle = 45f;

    private float Ratio;
    private float Mouse_dx;
    private float Mouse_dy;
    private float Length;
    private float CurrentHeight;    
    public Vector3 TempValue = new Vector3(0.5f, 0.5f, 10.0f);
    public Vector3 CenterPos = Vector3.zero;    //메인카메라 이동 범위의 중심

    Vector3 CameraDirection = Vector3.zero;
    Vector3 CameraLeftDirection = Vector3.zero;

    private Vector3 CurrentCameraPos = Vector3.zero;
    private Vector3 TargetPosition = Vector3.zero;
    private Vector3 ResultPos = Vector3.zero;
    public Vector3 FinalPos = Vector3.zero;
    private Vector2 LimittedPos = Vector2.zero;

    private float inertiaDuration = 0.5f;

    private Vector2 scrollDirection = Vector2.zero;    	//touch로 인해 이동할 방향
    private Vector3 scrollDirection2 = Vector3.zero;    //touch로 인해 이동할 방향(3d)
    private float scrollVelocity;   						//스크롤 관성 값
    private float timeTouchPhaseEnded;       			//touch가 끝난 순간의 시간
    private float minimumScrollVelocity = 100f;			//스크롤 관성 최소값(둔하게 하려면 올려라)

    private Vector2 TestDir = Vector3.zero;             //실제 이동방향 계산용
    private Vector3 TargetPos = Vector3.zero;           //실제 이동 후 좌표
    private Vector3 MoveVector = Vector3.zero;          //변환 된 방향 벡터
    private Vector3 tempPosition = Vector3.zero;        //실제 이동 후 좌표


    /// <summary>
    /// One nullable baseline per finger slot; it is cleared when no fingers are down, when that
    /// finger ends, or through ClearTouchPosData.
    /// </summary>
    private Vector2?[] oldTouchPositions = { null, null };  
    private Vector2 oldTouchVector = Vector3.zero;
    private float oldTouchDistance;
    private Vector2 newTouchPosition = Vector3.zero;
    private Vector2 newTouchVector = Vector3.zero;
    private float newTouchDistance;
    private Vector2 screen = Vector2.zero;

    /// <summary>
    /// Starts true and is set false only when a BoundCamera tween completes; the pinch code starts
    /// a bounce only while it is false, and BackBoundCamera pulls back only while it is true.
    /// </summary>
    private bool ActiveCameraBounce = true;

    /// <summary>
    /// Set false on both branches of BackBoundCamera and set true only by the completion callback
    /// of its move tween.
    /// </summary>
    private bool BackActiveCameraBounce = true;

    private Vector3 DirectionOK = Vector3.zero;
    /// <summary>
    /// Dropping only the first slot means the next single-finger Moved frame computes a zero drag
    /// and just re-seeds the baseline from the current position.
    /// </summary>
    public void ClearTouchPosData()
    {
        oldTouchPositions[0] = null;
    }

    public CSTouchCamera()
    {
       
    }

    /// <summary>
    /// Returning the value that actually zooms lets the same bounds and scaling serve both
    /// projections; the fallback of 1 covers a missing camera.
    /// </summary>
    float GetRatioCameraType()
    {
        if (_camera != null)
        {
            if (_camera.orthographic)
            {
                return _camera.orthographicSize;
            }
            else
            {
                return _camera.fieldOfView;
            }
        }
        else
        {
            return 1;
        }
    }

    float Angle(Vector2 pos1, Vector2 pos2)
    {
        Vector2 from = pos2 - pos1; // 첫번째터치에 대해 두번째터치가 어디에 있는지 각도를 계산하기위해 벡터를 구한다
        Vector2 to = new Vector2(1f, 0f); // 방향벡터를 x축 방향을 단위벡터로 정한다

        float result = Vector2.Angle(from, to);

        // 외적의 z값이 양수이면 360도에서 뺀 값으로 바꿔 0~360 범위의 각도를 구한다
        Vector3 cross = Vector3.Cross(from, to);

        // The cross product's z equals -from.y, so a second touch below the first maps to the far
        // half; for example (0,1) gives 90 and (0,-1) gives 270, measured counter-clockwise from
        // +x.
        if (cross.z > 0)
        {
            result = 360f - result;
        }

        return result;
    }

    /// <summary>
    /// Any extra instance found in the scene destroys its own object; the single survivor persists
    /// across scene loads.
    /// </summary>
    void Awake()
    {
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Stores the position in FinalPos and TargetPos, replaces any inspector CenterPos with (90, 0,
    /// 100) and installs new zoom bounds before setting the reference direction.
    /// </summary>
    public void InitCamerValue(Vector3 a_Pos, float a_MinValue, float a_MaxValue)
    {
        FinalPos    = a_Pos;
        TargetPos   = a_Pos;
        CenterPos   = new Vector3(90f, 0f, 100f);
        HEIGHT_MIN  = a_MinValue;
        HEIGHT_MAX  = a_MaxValue;

        Init_StandardDirection();
    }

    // 화면에서 기준이 되는 방향 설정
    void Init_StandardDirection()
    {
        // (0.4, -0.4, -0.8) negated is (-0.4, 0.4, 0.8), and zeroing y leaves (-0.4, 0, 0.8); it
        // stays unnormalized, which Vector3.Angle does not require.
        standardDirection = new Vector3(0.4f, -0.4f, -0.8f) * -1f;
        standardDirection.y = 0f;
    }

    /// <summary>
    /// Re-enables touch handling; LateUpdate returns at once while ActiveCameraTouch is false.
    /// </summary>
    public void MoveCamera()
    {
        ActiveCameraTouch = true;
    }

    /// <summary>
    /// Runs from OnEnable, so the cached transform and Camera are refreshed each time the component
    /// is enabled.
    /// </summary>
    private void InitCamera()
    {
        _transform = transform;

        if (_transform != null)
        {
            _camera = GetComponent<Camera>();
        }

        ActiveCameraTouch = true;
    }

    private void OnEnable()
    {
        InitCamera();
    }

    /// <summary>
    /// After the delay, tweens the zoom from its current value to 35 and the X rotation to 45
    /// degrees, both over a_Time with easeOutQuad.
    /// </summary>
    public void CameraActStart(float a_Time, float a_Delay)
    {
        StartCoroutine(_cameraActStart(a_Time, a_Delay));
    }


    private IEnumerator _cameraActStart(float a_Time, float a_Delay)
    {
        yield return new WaitForSeconds(a_Delay);

        // Falls back to GetComponent if the camera is still uncached when the delay ends.
        if (_camera == null)
        {
            _camera = GetComponent<Camera>();
        }

        // The start value is read after the wait, so the tween begins from whatever zoom the
        // camera has at that moment.
        LeanTween.value(_camera.gameObject, GetRatioCameraType(), 35, a_Time).
        setEase(LeanTweenType.easeOutQuad).
        setOnUpdate((float val) =>
        {
            if (_camera.orthographic)
            {
                _camera.orthographicSize = val;
            }
            else
            {
                _camera.fieldOfView = val;
            }
        });

        float AngleX = 45;
        LeanTween.rotateX(_camera.gameObject, AngleX, a_Time).
           setEase(LeanTweenType.easeOutQuad).
           setOnComplete(() =>
           {
           });
    }

    /// <summary>
    /// Same as the two-argument form, but the zoom target is a_MinValue and there is no tilt tween.
    /// </summary>
    public void CameraActStart(float a_Time, float a_Delay, float a_MinValue)
    {
        StartCoroutine(_cameraActStart(a_Time, a_Delay, a_MinValue));
    }

    private IEnumerator _cameraActStart(float a_Time, float a_Delay, float a_MinValue)
    {
        yield return new WaitForSeconds(a_Delay);

        if (_camera == null)
        {
            _camera = GetComponent<Camera>();
        }

        LeanTween.value(_camera.gameObject, GetRatioCameraType(), a_MinValue, a_Time).
        setEase(LeanTweenType.easeOutQuad).
        setOnUpdate((float val) =>
        {
            if (_camera.orthographic)
            {
                _camera.orthographicSize = val;
            }
            else
            {
                _camera.fieldOfView = val;
            }
        });
    }

    /// <summary>
    /// Spring-eases the zoom to HEIGHT_MIN + 4.5 over 0.5 s; for example HEIGHT_MIN 9.8 aims at
    /// 14.3. The completion callback clears ActiveCameraBounce so a later pinch to minimum can
    /// bounce again.
    /// </summary>
    public void BoundCamera()
    {
        LeanTween.value(_camera.gameObject, GetRatioCameraType(), HEIGHT_MIN + 4.5f, 0.5f).
            setEase(LeanTweenType.easeSpring).
            setOnUpdate((float val) =>
            {
                if (_camera.orthographic) 
                {
                    _camera.orthographicSize = val;
                }
                else
                {
                    _camera.fieldOfView = val;
                }
            }).
            setOnComplete(() =>
            {
                 ActiveCameraBounce = false;
            });
    }

    public bool BackBoundCamera()
    {
        Ratio = GetRatioCameraType() / HEIGHT_MAX;
        // The distance from CenterPos is scaled by zoom over HEIGHT_MAX; for example fov 40 with
        // HEIGHT_MAX 40 gives a ratio of 1, so a camera 200 units out measures 200, while fov 20
        // halves it to 100, which is inside the 150 limit.
        float distance = Vector3.Distance(CenterPos, gameObject.transform.position) * Ratio;
        if (ActiveCameraBounce && distance > 150f)
        {
            // The zoom tweens target the same object as this component, so this stops them too
            // before the move starts.
            LeanTween.cancel(gameObject);
            BackActiveCameraBounce = false;
            Vector3 backDirection = CenterPos - gameObject.transform.position;
            backDirection.Normalize();

            Ratio = GetRatioCameraType() / HEIGHT_MAX;

            float targetDistance = distance - 150f;

            // Moves back by the overshoot plus 20, scaled again by the ratio; in the 200-unit
            // example at ratio 1, that is (50 + 20) = 70 units toward CenterPos over 0.1 s.
            Vector3 newPos = gameObject.transform.position + backDirection * (targetDistance + 20f) * Ratio;

            LeanTween.move(gameObject, newPos, 0.1f).
                setEase(LeanTweenType.easeInOutQuad).
                setOnComplete(() => 
                {
                    BackActiveCameraBounce = true;
                });
        }
        else
        {
            BackActiveCameraBounce = false;
        }

        return BackActiveCameraBounce;
    }

    public void LateUpdate()
    {
        // Touch control runs only in these two scenes, and in LateUpdate, after other scripts'
        // Update.
        if (CSSceneManager.Instance.eCurrentScene == eGameScene.LOBBY || CSSceneManager.Instance.eCurrentScene == eGameScene.GUILDAREA)
        {
            if (ActiveCameraTouch == false) return;
            Touch[] touches = Input.touches;

            // Clearing both baselines when no finger is down makes the next touch start fresh
            // instead of jumping from a stale point.
            if (Input.touchCount == 0)
            {
                oldTouchPositions[0] = null;
                oldTouchPositions[1] = null;
            }

            if (Input.touchCount > 0)
            {
                // A touch over the UI returns before any baseline is updated, so the camera
                // ignores that touch.
                if (UICamera.isOverUI)
                    return;

               

                // A single touch is handled only when its fingerId is 0.
                if (Input.touchCount == 1 && touches[0].fingerId == 0) //싱글 터치
                {
                    if (touches[0].phase == TouchPhase.Began)
                    {
                        if (oldTouchPositions[0] == null)
                        {
                            oldTouchPositions[0] = Input.GetTouch(0).position;
                        }
                        scrollVelocity = 0;
                    }
                    else if (touches[0].phase == TouchPhase.Moved)
                    {
                        newTouchPosition = touches[0].position;

                        if (oldTouchPositions[0] != null) {
                            var last = oldTouchPositions[0].Value;
                            // The delta is old minus new, so the camera moves against the finger;
                            // a drag of 10 px to the right gives TestDir.x = -10.
                            TestDir = last - newTouchPosition;
                        }
                        else
                            TestDir = Vector2.zero;

                        // Screen x maps to local x and screen y to local z; TransformDirection
                        // then rotates that into world space, so on a tilted camera the z part
                        // follows its forward axis.
                        scrollDirection2 = new Vector3(TestDir.x, 0, TestDir.y);
                        MoveVector = base.transform.TransformDirection(scrollDirection2);

                        tempPosition = base.transform.position;
                        // The scale is zoom / pixelHeight * 4 world units per pixel; for example
                        // fov 40 at 1080 px gives about 0.148, so a 10 px drag moves about 1.48
                        // units.
                        tempPosition += MoveVector * (GetRatioCameraType() / _camera.pixelHeight * 2) * 2;
                        DirectionOK = tempPosition - base.transform.position;
                        DirectionOK.Normalize();
                        // Perspective cameras keep their height so the forward axis cannot push
                        // them up or down; orthographic ones keep the full 3D move.
                        if (!_camera.orthographic)
                        {
                            float fy = base.transform.position.y;
                            tempPosition.y = fy;
                        }
                        base.transform.position = tempPosition;
                        oldTouchPositions[0] = newTouchPosition;
                        // Speed is half the pixel delta per second; for example 5 px in 0.016 s
                        // gives about 156, which stays above the 100 cutoff.
                        scrollVelocity = touches[0].deltaPosition.magnitude * 0.5f / touches[0].deltaTime;

                        if (scrollVelocity <= minimumScrollVelocity)
                        {
                            scrollVelocity = 0;
                        }
                    }
                    else if (touches[0].phase == TouchPhase.Ended)
                    {
                        // Records when the finger lifted and clears the baseline, so the next
                        // touch re-seeds it.
                        timeTouchPhaseEnded = Time.time;
                        oldTouchPositions[0] = null;
                    }
                }
                else if (Input.touchCount == 2)
                {
                    // if 2 touches
                    // if the two first touches are starting, get the initial positions
                    // and the vector (and distance) between the two touches

                    if (oldTouchPositions[0] == null || oldTouchPositions[1] == null)
                    {
                        // Seeds any missing slot and the starting pinch distance; no zoom or twist
                        // happens on this frame.
                        if (oldTouchPositions[0] == null)
                            oldTouchPositions[0] = Input.GetTouch(0).position;

                        if (oldTouchPositions[1] == null)
                            oldTouchPositions[1] = Input.GetTouch(1).position;

                        oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                        oldTouchDistance = oldTouchVector.magnitude;
                    }
                    else
                    {
                        // Zoom and twist apply only when both fingers moved this frame; if one
                        // finger is stationary, nothing changes.
                        if (touches[0].phase == TouchPhase.Moved && touches[1].phase == TouchPhase.Moved)
                        {
                            screen.x = _camera.pixelWidth;
                            screen.y = _camera.pixelHeight;

                            Vector2[] newTouchPositions =
                            {
                                touches[0].position,
                                touches[1].position
                            };

                            Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                            float newTouchDistance = newTouchVector.magnitude;

                            if (_camera.orthographic == false)
                            {
                                // The factor is old over new distance; for example fingers
                                // spreading from 200 to 250 px give 0.8, so fov 40 becomes 32
                                // before the clamp.
                                _camera.fieldOfView *= oldTouchDistance / newTouchDistance;
                                _camera.fieldOfView = Mathf.Clamp(GetRatioCameraType(), HEIGHT_MIN, HEIGHT_MAX);

                                // Exact equality works because Clamp returns the bound itself when
                                // it clips.
                                if (_camera.fieldOfView == HEIGHT_MIN && ActiveCameraBounce == false)
                                {
                                    ActiveCameraBounce = true;
                                    BoundCamera();
                                }
                            }
                            else
                            {
                                _camera.orthographicSize *= oldTouchDistance / newTouchDistance;
                                _camera.orthographicSize = Mathf.Clamp(_camera.orthographicSize, HEIGHT_MIN, HEIGHT_MAX);

                                if (_camera.orthographicSize == HEIGHT_MIN && ActiveCameraBounce == false)
                                {
                                    ActiveCameraBounce = true;
                                    BoundCamera();
                                }
                            }

                            // Baselines advance every pinch frame, so each zoom factor is relative
                            // to the previous frame rather than the start of the pinch.
                            oldTouchPositions[0] = newTouchPositions[0];
                            oldTouchPositions[1] = newTouchPositions[1];
                            oldTouchVector = newTouchVector;
                            oldTouchDistance = newTouchDistance;

                            Touch t0 = Input.GetTouch(0);
                            Touch t1 = Input.GetTouch(1);

                            turnAngle = Angle(t0.position, t1.position);
                            float prevTurn = Angle(t0.position - t0.deltaPosition, t1.position - t1.deltaPosition);
                            // The previous angle is rebuilt from position minus deltaPosition, and
                            // DeltaAngle gives the signed shortest difference, so a twist from 359
                            // to 1 counts as 2 degrees.
                            turnAngleDelta = Mathf.DeltaAngle(prevTurn, turnAngle);

                            // 임계값이상을 회전시 기준값에 회전각 적용
                            if (Mathf.Abs(turnAngleDelta) > minTurnAngle)
                            {
                                turnAngleDelta *= pinchTurnRatio;
                            }
                            else
                            { // 기준보다 회전각이 작을 시, 회전각 없앰
                                turnAngle = 0;
                                turnAngleDelta = 0;
                            }

                            // 카메라 회전
                            if (Mathf.Abs(turnAngleDelta) > 0)
                            {

                                Vector3 dis = Vector3.zero;
                                dis.z = turnAngleDelta;

                                if (_camera != null)
                                {
                                    // 카메라 정면 방향으로 195만큼 떨어진 지점을 회전 중심으로 사용
                                    Vector3 relative = _camera.transform.position + _camera.transform.forward.normalized * 195;

                                    currentDirection = _camera.transform.position - relative;
                                    currentDirection.y = 0f;

                                    // Signed angle between the reference and the camera's
                                    // flattened backward direction; the sign of the cross
                                    // product's y picks the side.
                                    float angle = Vector3.Angle(standardDirection, currentDirection) *
                                        (Vector3.Cross(standardDirection, currentDirection).y > 0 ? 1 : -1);

                                    // Clamps the target to ±45; for example at 40 degrees a delta
                                    // of 8 gives 45.
                                    float currentAngle = Mathf.Clamp(angle + dis.z, -1.0f * LimitAngle, LimitAngle);

                                    if (currentAngle == -1.0f * LimitAngle || currentAngle == LimitAngle)
                                    {
                                        // At a limit the camera snaps straight there, by 5 degrees
                                        // in the 40 + 8 example, instead of easing.
                                        dis.z = currentAngle - angle;

                                        _transform.RotateAround(relative, Vector3.up, dis.z);
                                    }
                                    else
                                    {
                                        dis.z = currentAngle - angle;

                                        // Inside the limits the step is scaled by frame time; for
                                        // example a 3-degree delta at 0.016 s turns about 4.3
                                        // degrees.
                                        _transform.RotateAround(relative, Vector3.up, dis.z * Time.smoothDeltaTime * 90);
                                    }
                                }
                            }
                        }
                        else if (touches[0].phase == TouchPhase.Ended)
                        {
                            // Clearing only the lifted finger's slot sends the next two-finger
                            // frame through the seeding branch, which re-measures the pinch
                            // distance.
                            oldTouchPositions[0] = null;
                        }
                        else if (touches[1].phase == TouchPhase.Ended)
                        {
                            oldTouchPositions[1] = null;
                        }
                    }
                }
            }
        }
    }

}
