using UnityEngine;
using Base;

public class RotatingBillboardPlane : MonoBehaviour {

    bool isActive;
    float currentAngle;
    public float angleIncrement = 0.1f;

    /// <summary>
    /// Write-only. Hiding is done by switching layers, so the object stays enabled while Update
    /// returns early.
    /// </summary>
    public bool IsActive {
        set {
            isActive = value;
            if (isActive)
                gameObject.layer = 0; // Default layer (visible in rendering).
            else
                gameObject.layer = 1; // Special wirbel layer (not visible in rendering).
        }
    }

    void Start () {
        currentAngle = 0;
    }

	void Update () {
        if (!isActive)
            return;

        // Fist rotate towards the camera in the pitch/yaw.
        Utilities.BillboardMe(transform);

        // Rotate around the camera forward axis.
        currentAngle += angleIncrement;
        // The accumulated angle is applied every frame, so the spin speeds up each frame. After 10
        // frames at 0.1, each frame turns by 1.
        transform.RotateAround(CameraAnimation.Instance.transform.forward, currentAngle);
	}
}
