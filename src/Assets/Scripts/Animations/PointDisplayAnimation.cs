/*
 * Shows a point popup that faces the camera each frame, rises one unit over half a second, then
 * destroys itself.
 */
using UnityEngine;
using Base;

public class PointDisplayAnimation : MonoBehaviour {

    public const float ANIMATION_TIME = 0.5f;

    float currentTime;
    Vector3 initialPosition;

    void Start () {
        currentTime = 0;
        initialPosition = transform.position;
    }

    void Update () {
        // Rotate the plane to face the screen.
        Quaternion cameraRot = CameraAnimation.Instance.transform.rotation;
        transform.rotation = cameraRot * Quaternion.AngleAxis(90, Vector3.up) * Quaternion.AngleAxis(-90, Vector3.right);

        currentTime += Time.deltaTime;
        float normalizedTime = currentTime / ANIMATION_TIME;

        // The position is set from the start point, not added to, so after 0.25 s the object sits
        // 0.5 units above it.
        transform.position = initialPosition + Vector3.up*normalizedTime;

        if (currentTime > ANIMATION_TIME)
            Destroy(gameObject);
    }
}
