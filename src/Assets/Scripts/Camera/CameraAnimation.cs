using UnityEngine;
using Base;

// I know there are 10000 other ways to animate/move the camera...
// I didn't have the time to try other approaches. This simplest approach
// is the one I managed to try so far.
public class CameraAnimation : SingletonBehaviour<CameraAnimation> {

    #region Configuration

    public const float CAMERA_ANIMATION_TIME = 2f;
    public const float FIELD_OF_DIFFERENCE = 10f;

    // Relative position of camera. Before start, set to zero.
    Vector3 originalPosition = Vector3.zero;
    // Rotation of camera at the start of the game. Before start, set to zero.
    Quaternion originalOrientation = Quaternion.identity;

    #endregion

    #region Fields

    float originalFieldOfView;
    float targetFieldOfView;

    float lerpTime;
    bool isFallowingBall;
    bool isCameraInited;

    // Fallow ball only for a little bit until corner is touched, then lock camera rotation.
    Vector3 previousBallVelocity;
    bool lockCameraDirection;

    // Original on start.
    Vector3 originalLocalPosition;
    /// <summary>
    /// Has no effect before OnInit. True parks the camera 1000 units down in local space; false
    /// restores the starting local position.
    /// </summary>
    public bool IsCameraPositionedForMenu {
        set {
            if (!isCameraInited)
                return;
            if (value) {
                transform.localPosition = Vector3.down * 1000;
            }
            else {
                transform.localPosition = originalLocalPosition;
            }
        }
    }

    #endregion

    #region Methods

    protected override void OnInit () {
        originalPosition = transform.localPosition;
        originalOrientation = transform.localRotation;

        originalFieldOfView = camera.fieldOfView;
        targetFieldOfView = originalFieldOfView - FIELD_OF_DIFFERENCE;
        isFallowingBall = false;
        lerpTime = 0;

        isCameraInited = true;
        // Captured before the menu move below, so it holds the play position.
        originalLocalPosition = transform.localPosition;
        IsCameraPositionedForMenu = true;
    }

    public void StartFallowingBall() {
        // Starts the direction check from the current velocity, so the first frame compares
        // against the kick velocity.
        previousBallVelocity = BallPhysics.Instance.Velocity;
        isFallowingBall = true;
        lockCameraDirection = false;
        lerpTime = 0;
    }

    void Update() {
        // While paused nothing moves and lerpTime does not advance.
        if (GameManager.Instance.IsGamePaused)
            return;

        // Update Camera effects
        if (!isFallowingBall)
            return;

        // Saved before LookAt so the blend runs from the current orientation toward the look-at
        // one.
        Quaternion originalCameraOrientation = transform.rotation;	// Save original camera orientation.

        Vector3 ballPosition = BallPhysics.Instance.transform.position;
        ballPosition.y = BallKickGroupPoint.Instance.BallPosition.y; // Look slightly below the ball.

        lerpTime += Time.deltaTime;
        float normalizedTime = lerpTime / CAMERA_ANIMATION_TIME;
        // Clamped after 2 s, so the zoom settles at 10 degrees narrower than the original field of
        // view.
        normalizedTime = normalizedTime > 1 ? 1.0f : normalizedTime;

        // Slightly look at the ball.
        if (!lockCameraDirection) {
            transform.LookAt(ballPosition);

            // The blend factor is squared. At 1 s of 2 it is 0.25, and since it starts from the
            // current rotation each frame, the turns build on each other.
            Quaternion finalCameraOrientation = transform.rotation;// Save new camera orientation.

            // Lerp from original to new camera orientation.
            transform.rotation = Quaternion.Lerp(originalCameraOrientation, finalCameraOrientation, normalizedTime*normalizedTime);
        }

        // Move upwards parabolically.
        transform.position += Vector3.up*0.04f;

        // Zoom towards the ball.
        camera.fieldOfView = originalFieldOfView + (targetFieldOfView - originalFieldOfView) * normalizedTime;

        // Lock camera rotation after corner kick is passed.
        if (!lockCameraDirection) {
            // Locks once the velocity turns back on itself (negative dot product). It stays locked
            // until StartFallowingBall or a reset.
            lockCameraDirection = Vector3.Dot(previousBallVelocity, BallPhysics.Instance.Velocity) < 0;
            previousBallVelocity = BallPhysics.Instance.Velocity;
        }
    }

    /// <summary>
    /// Returns to the pose captured in OnInit before the menu move, which is the play position, not
    /// the menu one.
    /// </summary>
    public void StopFallowingBallAndResetCamera() {
        lerpTime = 0;
        isFallowingBall = false;
        lockCameraDirection = false;

        // Reset camera.
        transform.localPosition = originalPosition;
        transform.localRotation = originalOrientation;

        // Reset field of view to the original one.
        camera.fieldOfView = originalFieldOfView;
    }

    #endregion
}
