/*
 * Turns mouse drags into kicks inside FixedUpdate, but not while in menu mode, after game over or
 * while the ball is in flight. While the button is held, each step adds the cursor position,
 * measured from the screen centre, and the drag time to a shared InputTrajectory, and passes its
 * signed swerve to BallPhysics. Once enough nodes exist and TIME_TO_CURVE_BEFORE_KICK has passed,
 * it fires if the angle is allowed, otherwise it resets. Releasing the button calls InputEnded.
 * The same trajectory object is handed to BallPhysics at init.
 */
using UnityEngine;

/// <summary>
/// Mouse inputs: Takes player input with the mouse, makes an Input and creates a ball to be fired.
/// </summary>
public class MouseInputs : Base.SingletonBehaviour<MouseInputs> {

    public GameObject inputTrailGO;
    public GameObject ballGO;

    private InputTrajectory inputTrajectory;
    public InputTrajectory TheInputTrajectory {
        get {
            return inputTrajectory;
        }
    }

    private BallPhysics ballPhysics;

    private float kickStrength;
    private Vector3 totalLineVector = Vector3.zero;
    private float timer;
    private float timePassedAfterKick; //THE SWERVE HAS no meaning, after this point.

    public Rect KickZoneRectangle;
    private bool dragging;

    public GameObject stadTerrain;

    protected override void OnInit()
    {
        // Centres the kick zone horizontally and sits it 10 pixels above the bottom edge; width
        // and height come from the inspector.
        this.KickZoneRectangle.x = (Screen.width - this.KickZoneRectangle.width) / 2;
        this.KickZoneRectangle.y = Screen.height - (this.KickZoneRectangle.height + 10);

        dragging = false;
        ballPhysics = this.ballGO.GetComponent<BallPhysics>();
        timePassedAfterKick = 0f;
        this.inputTrajectory = new InputTrajectory();
        
        BallPhysics.Instance.inputTrajectory = this.inputTrajectory;
    }

    void FixedUpdate() {
        if (GameManager.Instance.IsInMenuMode) {
            return;
        } else if (GameManager.Instance.IsGameOver) {
            return;
        } else if (BallPhysics.Instance.IsInFlight) {
            return;
        }
        
        if (Input.GetMouseButton(0)) {
            // Moves the origin to the screen centre: on a 1920x1080 screen the cursor at (960,
            // 540) becomes (0, 0).
            Vector2 touchPos = new Vector2(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2);

            // The timer restarts on each press, so node times are seconds since the press began.
            if (!dragging) {
                this.timer = 0;
                this.dragging = true;
            }

            if (this.inputTrajectory.IsInitialized == false) {
                timePassedAfterKick = 0f;
                this.inputTrajectory.AddInputNode(touchPos, timer);
            } else {
                // The post-kick timer only runs once the trajectory has enough nodes to fire and
                // has not fired yet.
                if (this.inputTrajectory.IsToBeFired) {
                    timePassedAfterKick += Time.deltaTime;
                }

                // After TIME_LIMIT_AFTER_KICK (0.5 s), further movement adds no nodes and no
                // longer updates the ball's swerve.
                if (timePassedAfterKick < InputTrajectory.TIME_LIMIT_AFTER_KICK) {
                    this.ballPhysics.Swerve = this.inputTrajectory.Swerve * this.inputTrajectory.SwerveDirection;
                    this.inputTrajectory.AddInputNode(touchPos, timer);
                }
            }
            timer += Time.deltaTime;
            

            // This is true only when the node count is exactly 4 and nothing has fired, so swerve
            // and the post-kick timer restart from that moment.
            if (this.inputTrajectory.IsDirectInputComplete) {
                this.ballPhysics.Swerve = 0f;
                timePassedAfterKick = 0f;
            }

            // Past 0.35 s the kick fires; setting IsAlreadyFired makes IsToBeFired false, so it
            // fires once. A rejected angle calls Finilize, which clears the nodes so the next step
            // starts a new trajectory.
            if (timePassedAfterKick > InputTrajectory.TIME_TO_CURVE_BEFORE_KICK && this.inputTrajectory.IsToBeFired) {
                Vector3 directionVector = this.inputTrajectory.GetDirectionVector();
                bool angleIsOK = BallPhysics.IsAngleInLimits(directionVector);

                if (angleIsOK) {
                    this.totalLineVector = directionVector;
                    this.kickStrength = inputTrajectory.GetKickStrength();
                    this.inputTrajectory.IsAlreadyFired = true;
                    this.ballPhysics.FireBallToDirection(totalLineVector.normalized, this.kickStrength);
                } else {
                    this.inputTrajectory.Finilize();
                }
            }
        } else {
            if (dragging) {
                dragging = false;
                this.InputEnded();
            }
        }
    }

    /// <summary>
    /// When at least one node exists and the direction angle is allowed, fires using the current
    /// nodes; Finilize then resets the trajectory in every case.
    /// </summary>
    public void InputEnded() {
        if (this.inputTrajectory.IsInitialized) {
            Vector3 directionVector = this.inputTrajectory.GetDirectionVector();
            bool angleIsOK = BallPhysics.IsAngleInLimits(directionVector);

            if (angleIsOK) {
                this.totalLineVector = directionVector;
                this.kickStrength = inputTrajectory.GetKickStrength();
                this.inputTrajectory.IsAlreadyFired = true;
                this.ballPhysics.FireBallToDirection(totalLineVector.normalized, this.kickStrength);
            }
        }

        this.inputTrajectory.Finilize();
    }

    /// <summary>
    /// The inequalities are strict, so points lying on the rectangle's edges count as outside.
    /// </summary>
    public static bool IsPointInRect(Vector2 point, Rect rectangle) {
        return (point.x > rectangle.x) && (point.x < (rectangle.x + rectangle.width)) && (point.y > rectangle.y) && (point.y < (rectangle.y + rectangle.height));
    }
}
