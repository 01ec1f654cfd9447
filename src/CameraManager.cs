/*
 * Turns the camera from player input in one of two modes read from PlayerData at start: touch
 * drags or the device gyroscope. Start must run before Update, since it finds the "UICamera"
 * camera used for button hit tests and enables the gyroscope. Touch is handled in Update and
 * gyroscope orientation in FixedUpdate. The two use the same test with opposite results, so
 * exactly one is active, and touch is the fallback when no gyroscope is present.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 摄像机管理类
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager Instance;

    /// <summary>
    ///摄像机转动速度 
    /// </summary>
    public float turnSpeed=60;
    /// <summary>
    /// 移动速度
    /// </summary>
    private float moveSpeed=4;

    private float x;
    private float y;

    private bool isUp;
    private bool isDown;
    private bool isLeft;
    private bool isRight;

    private Camera uiCamera;
    private Vector3 deltaValue;
    private bool isMove;
    private bool supportsGyroscope = false;
    private Gyroscope gyroscope=null;

    /// <summary>
    /// Finger ids of touches that began on a UI button; drags by these fingers do not turn the
    /// camera.
    /// </summary>
    private List<int> touchIdList = new List<int>();
    /// <summary>
    /// 上一次鼠标所在的位置
    /// </summary>
    private Vector3 preMousePos = Vector3.zero;
    /// <summary>
    /// 现在鼠标所在的位置
    /// </summary>
    private Vector3 curMousePos = Vector3.zero;
    /// <summary>
    /// true为触屏，false重力感应
    /// </summary>
    private bool screenMode = true;

    /// <summary>
    /// Multiplier on drag rotation, loaded from PlayerData in Start.
    /// </summary>
    private float sensitive = 1f;

    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start ()
	{
	    screenMode = PlayerData.Instance.GetScreenMode();
        sensitive = PlayerData.Instance.GetSensitive();
	    tk2dUIManager.Instance.UseMultiTouch = true;
        Input.multiTouchEnabled = true;
	    uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
        supportsGyroscope = SystemInfo.supportsGyroscope;
	    gyroscope = Input.gyro;
        gyroscope.enabled = true;
        gyroscope.updateInterval = 0.01f;
    }

    /// <summary>
    /// true触屏，false陀螺仪
    /// </summary>
    /// <param name="modeType"></param>
    public void SetScreenMode(bool modeType)
    {
        screenMode = modeType;
    }
    private void FixedUpdate()
    {
        if (GameData.Instance.IsGameEnd)
        {
            return;
        }

        if (screenMode ||
            !supportsGyroscope)
        {
            return;
        }
        // Sets the rotation directly each physics step instead of adding deltas: x and y euler
        // angles are negated, z is kept, and the result is then tilted 90 degrees about the local
        // right axis.
        var euler = gyroscope.attitude.eulerAngles;
        euler = new Vector3(-euler.x, -euler.y, euler.z);
        transform.eulerAngles =euler;
        transform.Rotate(Vector3.right * 90f);
    }

	// Update is called once per frame
	void Update ()
	{
	    if (GameData.Instance.IsPause ||
            GameData.Instance.IsGameEnd)
	    {
	        return;
	    }
	    if (screenMode || !supportsGyroscope)
	    {
            //移动端
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.touches[i];
                    // The ray starts from the UI camera, so a finger is marked as a button touch
                    // only if it begins on a collider within 10 units whose name contains "Btn".
                    Ray ray = uiCamera.ScreenPointToRay(touch.position);
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            RaycastHit hit;
                            if (Physics.Raycast(ray, out hit, 10))
                            {
                                if (hit.collider.name.Contains("Btn"))
                                {
                                    touchIdList.Add(touch.fingerId);
                                }
                            }
                            break;
                        case TouchPhase.Moved:
                            if (touchIdList.Contains(touch.fingerId))
                            {
                                // continue jumps to the next touch, so this finger's drag is never
                                // applied.
                                continue;
                            }
                            // The screen delta is scaled by frame time, moveSpeed 4 and
                            // sensitivity. For example, a 20 pixel horizontal drag at 0.02 s with
                            // sensitivity 1 gives 1.6 degrees of yaw. Vertical drag becomes
                            // negative pitch.
                            deltaValue = touch.deltaPosition*Time.deltaTime*moveSpeed*sensitive;
                            SetCameraEulerAngles(new Vector3(-deltaValue.y,deltaValue.x,0));
                            break;
                        case TouchPhase.Ended:
                        case TouchPhase.Canceled:
                            // The id is dropped on end or cancel, so a later touch that gets the
                            // same id is not wrongly ignored.
                            if (touchIdList.Contains(touch.fingerId))
                            {
                                touchIdList.Remove(touch.fingerId);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
	    }
    }

    /// <summary>
    /// 设置摄像机角度
    /// </summary>
    /// <param name="deltaAngle"></param>
    public void SetCameraEulerAngles(Vector3 deltaAngle)
    {
        // Local euler x is reported in 0..360, so pitch past 75 degrees either way falls in (75,
        // 90) or (180, 285) and is clamped to 75 or 285. For example, 70 plus 10 gives 80, clamped
        // to 75; 290 minus 10 gives 280, clamped to 285. Roll is always set back to 0.
        float x = transform.localEulerAngles.x + deltaAngle.x;
        float y = transform.localEulerAngles.y + deltaAngle.y;
        if (x > 75 && x < 90)
        {
            x = 75;
        }
        else if (x > 180 && x < 285)
        {
            x = 285;
        }
        transform.localEulerAngles = new Vector3(x,y,0);
    }
}
