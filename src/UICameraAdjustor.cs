/*
 * Sets the camera viewport so the picture keeps the 750 by 1334 aspect on relatively wider
 * screens. Awake always applies it once. The adjustor setting chooses whether it is applied again
 * on Start, on OnEnable or every frame, in edit mode too.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UICameraAdjustor : MonoBehaviour {
    public enum AdjustorUpdate
    {
        OnEnable,
        OnUpdate,
        OnStart,
    }

    public AdjustorUpdate adjustor;
    private float standard_width = 750;
    private float standard_height = 1334;
    private float device_width = 0;
    private float device_height = 0;

    private Camera camera;

    void Awake()
    {
        device_width = Screen.width;
        device_height = Screen.height;
        camera = transform.GetComponent<Camera>();
        SetCameraSize();
    }

    void Start()
    {
        if (adjustor == AdjustorUpdate.OnStart)
        {
            SetCameraSize();
        }
    }

    void Update()
    {
        if (adjustor == AdjustorUpdate.OnUpdate)
        {
            SetCameraSize();
        }
    }

    void OnEnable()
    {
        if (adjustor == AdjustorUpdate.OnEnable)
        {
            SetCameraSize();
        }
    }

    /// <summary>
    /// 根据实际设备分辨率来调整摄像机显示分辨率
    /// </summary>
    void SetCameraSize()
    {
        // For example, a 1080 by 1620 screen gives 750/1334 * 1620/1080 ≈ 0.843, so the viewport
        // is 0.843 wide and starts at x ≈ 0.078, centred.
        float screenRatio = standard_width / standard_height * Screen.height / Screen.width;
        // Taller screens use the full width.
        if (screenRatio < 1)
        {
            camera.rect = new Rect(0.5f - screenRatio / 2f, 0f, screenRatio, 1.0f);
        }
        else
        {
            camera.rect = new Rect(0f, 0f, 1f, 1f);
        }
    }
}
