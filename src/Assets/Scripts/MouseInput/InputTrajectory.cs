using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Input trajectory class.
/// Created by player input, contains Input class and is used to parse the player input into ball direction and strength.
/// </summary>
public class InputTrajectory {

    /// <summary>
    /// Drawing material that is used to draw the player input on the screen.
    /// </summary>
    private Material lineMaterial;
    #region Const Variables
    /// <summary>
    /// How many pieces of trajectory do we need to create the straight kick, despite there will be curve.
    /// </summary>
    public const int LINE_SEGMENT_COUNT_FOR_STRAIGHT_KICK = 3;
    /// <summary>
    /// How much time in advance do we use to identify the kick direction, measured in parameter of input.time.
    /// </summary>
    public const float TIME_LIMIT_FOR_KICK_DIRECTION = 0.06f;
    /// <summary>
    /// How much time in advance do we use to identify the kick strength.
    /// </summary>
    public const float TIME_LIMIT_FOR_KICK_STRENGTH = 0.16f;
    /// <summary>
    /// Earlier we did consider total length, but felt its not possible to control kick strength for flat input. 
    /// Hence we set the upper limit to 95% of the screen height. It does mean, we lose total length effect here.
    /// </summary>
    public static readonly float MAX_TOTAL_LINE_LENGTH_FOR_KICK_STRENGTH = Screen.height * 0.95f;
    /// <summary>
    /// The minimum swerve, if the input shows swerve less than this, we just ignore.
    /// </summary>
    public const float MIN_SWERVE = 0.05f;
    /// <summary>
    /// If calculated swerve is greater than this, we assume swerve is equal to this value.
    /// </summary>
    public const float MAX_SWERVE = 0.45f;
    /// <summary>
    /// Any and all swerve must be multiplied by this to reach to the final swerve.
    /// </summary>
    public const float SWERVE_STRENGTH = 0.8f;
    /// <summary>
    /// We wait 0.5 seconds after the kick to take into account the swerve inputs.
    /// </summary>
    public const float TIME_LIMIT_AFTER_KICK = 0.5f;
    /// <summary>
    /// How long earlier from the kick do we want the ball to start taking the kick effect strongly.
    /// This is seconds. It should be around 0.4.
    /// </summary>
    public const float TIME_TO_CURVE_BEFORE_KICK = 0.35f;
    private const float START_KICK_STRENGTH_CONSTANT = 0.25f;
    public static float START_KICK_STRENGTH {
        get {
            // ratio is 0 at camera distance 15 and 1 at 45, so start strength runs from 0.25 to
            // 0.40. It is not clamped, so other distances extrapolate.
            float ratio = (GameManager.Instance.CameraDistance - 15f) / 30f;
            return START_KICK_STRENGTH_CONSTANT + ratio * 0.15f; // because for far camera distance we want the ball to get slower, and stop increasing in speed while going away.
        }
    }

    private const float END_KICK_STRENGTH_CONSTANT = 0.7f;
    public static float END_KICK_STRENGTH {
        get {
            // Same ratio: end strength runs from 0.70 at distance 15 to 0.85 at 45.
            float ratio = (GameManager.Instance.CameraDistance - 15f) / 30f;
            return END_KICK_STRENGTH_CONSTANT + ratio * 0.15f; // because for far camera distance we want the ball to get slower, and stop increasing in speed while going away.
        }
    }

    private const float DISTANCE_BASE_KICK_STRENGTH = 0.15f;
    /// <summary>
    /// The swerve magnitude is affected by this. when ZERO, the swerve strength is as it is, but the larger the number the more swerve magnitude decreases.
    /// </summary>
    public const float ANGLE_ADJUST = 0.2888889f;
    /// <summary>
    /// This is now maximum %15 of the estimated shots end distance.
    /// </summary>
    public const float DIRECTION_MODIFIER_DUE_TO_HEIGHT_AND_DISTANCE = 0.15f;
    /// <summary>
    /// Adjust this so that flick ('90, 180) up or flat ('90, 0) creates %90 of 'maxkickmagnidue'.
    /// The ball will then behave according to this number. If this were not here, a shot such as ('90, 180) would go as far as possible, and this makes it decrease according to swerve magnitutde.
    /// The higher the number, the more the kick distance decreases when the swerve magnitude increases.
    /// </summary>
    public const float DISTANCE_EFFECT_FACTOR_TO_DIRECTION_MODIFIER = 5f;

    #endregion

    #region Private Members
    /// <summary>
    /// Keys are always 0..Count-1, added in order, and the last node is read as Count-1. The loops
    /// over Keys assume they come back in insertion order.
    /// </summary>
    private Dictionary<int, InputNode> inputNodeList = new Dictionary<int, InputNode>();
    /// <summary>
    /// The index of the node which is furthest apart from the input line.
    /// This index is used to calculate the input swerve amount.
    /// </summary>
    private int farthestInputIndex = -1;
    /// <summary>
    /// Farthest point from the blue input line
    /// </summary>
    private Vector3 farthestProjection = Vector3.zero;
    /// <summary>
    /// When input shows swerve, there is no definite answer that the ball is going left or right (for the defence and shooter), especially ball goes in y-as
    /// direction too. We want the each ball flight to maintain their swerve while going left or right. Hence we lock the swerve so that it remains after a
    /// certain trajectory is complete.
    /// </summary>
    private bool isSwerveDirectionLocked = false;
    /// <summary>
    /// If ball swerve percentage (calculated with dot product) gets lower than this percentage, we don't lock it.
    /// </summary>
    private float SWERVE_DIRECTION_LOCK_LIMIT = 0.2f;
    /// <summary>
    /// We lock ball direction of the swerve in flight, and keep it as it is even if player draws a non-continuous input.
    /// </summary>
    private float lockedSwerveDirection = 1f;
    /// <summary>
    /// We take the swerve from its peak, not from the end input.
    /// </summary>
    private float previousSwerve;
    #endregion
    #region Public Properties
    public float MIN_KICK_LINE_SEGMENT_LENGTH = 8f;
    public float MAX_KICK_TOTAL_LINE_SEGMENTS_LENGTH = Screen.height * 0.95f;
    /// <summary>
    /// Read once at construction with integer division; e.g. a 1920-pixel-wide screen gives 160
    /// pixels as full swerve.
    /// </summary>
    public float SWERVE_PIXEL_LENGTH = Screen.width / 12;
    public float AFFECT_OF_SWERVE_MAGNITUDE = 0.7f;
    public int FarthestInputIndex {
        get {
            return farthestInputIndex;
        }
    }
    public Vector3 FarthestProjection {
        get {
            return farthestProjection;
        }
    }
    #endregion

    /// <summary>
    /// Finilize touches BallPhysics.Instance, so that singleton must exist before an
    /// InputTrajectory is built.
    /// </summary>
    public InputTrajectory() {
        this.lineMaterial = new Material ("Shader \"Lines/Colored Blended\" {" +
                      "SubShader { Pass {" +
                      "\tBindChannels { Bind \"Color\",color }" +
                      "\tBlend SrcAlpha OneMinusSrcAlpha" +
                      "\tZWrite Off Cull Off Fog { Mode Off }" +
                      "} } }");
        // HideAndDontSave keeps the material out of the hierarchy and across scene loads; Unity
        // will not unload it on its own.
        lineMaterial.hideFlags = HideFlags.HideAndDontSave;
        lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;

        this.Finilize();
    }

    /// <summary>
    /// The InputNode from collection of inputs.
    /// </summary>
    /// <value>The InputNode.</value>
    public InputNode this[int index] { 
        get { 
            if (this.inputNodeList.ContainsKey(index) == false) {
                return null;
            }

            return this.inputNodeList[index];
        }
    }
    
    /// <summary>
    /// To check whether initial InputNode added to input trajectory, so that we can use dragging to analyse the input.
    /// </summary>
    public bool IsInitialized {
        get {
            return this.inputNodeList.Count >= 1;
        }
    }

    /// <summary>
    /// The mechanism for the fire. Since we wait and analyse the future input, we take the path of input, and fire it outside since.
    /// </summary>
    public bool IsAlreadyFired { get; set; }
    
    /// <summary>
    /// To check whether input direction is completed so that we can begin analyzing the input.
    /// </summary>
    public bool IsDirectInputComplete {
        get {
            // True only at exactly four nodes, the three straight segments. IsToBeFired stays true
            // from four nodes on until fired.
            return this.inputNodeList.Count == LINE_SEGMENT_COUNT_FOR_STRAIGHT_KICK + 1 && this.IsAlreadyFired == false;
        }
    }

    public bool IsToBeFired {
        get {
            return this.inputNodeList.Count >= LINE_SEGMENT_COUNT_FOR_STRAIGHT_KICK + 1 && this.IsAlreadyFired == false;
        }
    }

    public int Count {
        get { 
            return this.inputNodeList.Count;
        }
    }

    public float Swerve { get; protected set; }

    public float SwerveDirection { get; protected set; }

    public float KickStrength { get; protected set; }

    /// <summary>
    /// Resets per-stroke state. farthestInputIndex is not reset here, but DrawProjection checks it
    /// with ContainsKey.
    /// </summary>
    public void Finilize() {
        this.Swerve = 0f;
        this.previousSwerve = 0f;
        this.SwerveDirection = 1f;
        this.isSwerveDirectionLocked = false;
        this.lockedSwerveDirection = 1f;
        this.IsAlreadyFired = false;

        this.inputNodeList.Clear();
        
        BallPhysics.Instance.IsInputEnded = true;
    }

    public void AddInputNode(Vector2 point, float time) {
        bool createInputNode = true;
        InputNode inputNode = new InputNode();
        if (this.inputNodeList.Count >= 1) {
            Vector2 previousTouch = this.inputNodeList[this.inputNodeList.Count - 1].point;
            inputNode.directionToThePoint = point - previousTouch;
            inputNode.lengthToThePoint = inputNode.directionToThePoint.magnitude;
            inputNode.directionToThePoint = inputNode.directionToThePoint.normalized;

            // While three or fewer nodes exist, a new segment must be longer than
            // MIN_KICK_LINE_SEGMENT_LENGTH; after that, longer than 1 pixel. Shorter moves are
            // dropped, so the next stored node carries a later frame's time.
            createInputNode = this.inputNodeList.Count <= LINE_SEGMENT_COUNT_FOR_STRAIGHT_KICK ? inputNode.lengthToThePoint > MIN_KICK_LINE_SEGMENT_LENGTH : inputNode.lengthToThePoint > 1f;
        } else {
            inputNode.directionToThePoint = Vector2.zero;
            inputNode.lengthToThePoint = 0f;
        }

        if (this.inputNodeList.Count < LINE_SEGMENT_COUNT_FOR_STRAIGHT_KICK) {
            inputNode.dotWithPrevious = 1f;
        } else {
            Vector2 previousDirectionToThePoint = this.inputNodeList[this.inputNodeList.Count - 1].directionToThePoint;
            inputNode.dotWithPrevious = Vector2.Dot(previousDirectionToThePoint, inputNode.directionToThePoint);
            // Floored at 0.5, so a sharp turn never counts as worse than 60 degrees.
            inputNode.dotWithPrevious = inputNode.dotWithPrevious < 0.5f ? 0.5f : inputNode.dotWithPrevious;
        }

        if (createInputNode) { 
            inputNode.point = point;
            inputNode.time = time;
            this.inputNodeList.Add(this.inputNodeList.Count, inputNode);

            // Inside the calculation, previousSwerve still holds the value from before this node.
            // A locked direction that flips therefore keeps the last swerve.
            this.Swerve = this.CalculateAndAnalyseInput ();
            this.previousSwerve = this.Swerve;

            // The sphere index is the new node count, starting from 1.
            InputTrail.Instance.AddInputSphereOnScreenPlane(inputNode.point, this.inputNodeList.Count);
        }
    }

    /// <summary>
    /// Draws lines between inputs
    /// </summary>
    public void DrawLines() {
        GL.Begin (GL.LINES);
        GL.Color (Color.white);

        Vector3 startPos = Vector3.zero;
        bool firstLine = true;
        // n nodes draw n-1 segments; one node draws nothing.
        foreach (InputNode inputNode in this.inputNodeList.Values) {
            if (firstLine) {
                firstLine = false;
                startPos = inputNode.point;
            } else {
                GL.Vertex3 (startPos.x, startPos.y, 0);
                GL.Vertex3 (inputNode.point.x, inputNode.point.y, 0);
                startPos = inputNode.point;
            }
        }

        GL.End ();
    }

    /// <summary>
    /// A blue chord from first to last node, plus the perpendicular from the farthest node to its
    /// foot on that chord.
    /// </summary>
    public void DrawProjection() {
        if (this.inputNodeList.Count < 2) {
            return;
        }
        
        GL.Begin (GL.LINES);
        GL.Color (Color.blue);
        Vector3 startPos = inputNodeList[0].point;
        Vector3 endPos = inputNodeList[inputNodeList.Count - 1].point;

        GL.Vertex3 (startPos.x, startPos.y, 0);
        GL.Vertex3 (endPos.x, endPos.y, 0);

        if (this.inputNodeList.ContainsKey(this.farthestInputIndex)) {
            Vector3 farthestPos = inputNodeList[farthestInputIndex].point;
            Vector3 farthestEndPos = InputTrajectory.PointProjectionOntoLine(inputNodeList[0].point, inputNodeList[inputNodeList.Count - 1].point, inputNodeList[farthestInputIndex].point);
            
            GL.Vertex3 (farthestPos.x, farthestPos.y, 0);
            GL.Vertex3 (farthestEndPos.x, farthestEndPos.y, 0);
        }
        
        GL.End ();
    }

    /// <summary>
    /// Gets direction from input trajectory line. 
    /// First calculates 0.06 seconds in advance position of the last touch, using current touch position and touch time.
    /// Then subtracts the caculated position from the the first position of the input trajectory, calculates the remaining vectors, and returns the normal of it.
    /// </summary>
    /// <returns>The direction vector.</returns>
    public Vector2 GetDirectionVector() {
        Vector2 averageTouch = Vector2.zero;
        if (inputNodeList.Count == 0) {
            return averageTouch;
        }

        InputNode lastInputNode = inputNodeList[inputNodeList.Count - 1];
        
        // A stroke shorter than the limit uses its last point. Otherwise the first node at or past
        // the limit is found and interpolated back to the exact limit time. E.g. nodes at t=0.04
        // (0,100) and t=0.08 (0,180): fraction 0.02/0.04 = 0.5, giving (0,140).
        if (lastInputNode.time < TIME_LIMIT_FOR_KICK_DIRECTION) {
            averageTouch = lastInputNode.point;
        } else {
            foreach (int index in inputNodeList.Keys) {
                InputNode inputNode = inputNodeList[index];

                averageTouch = inputNode.point;
                if (inputNode.time >= TIME_LIMIT_FOR_KICK_DIRECTION) {
                    float timeToSubtract = inputNode.time - TIME_LIMIT_FOR_KICK_DIRECTION;

                    // The first node already past the limit has nothing before it, so no direction
                    // is given.
                    if (index == 0) {
                        return Vector2.zero;
                    }

                    InputNode previousNode = inputNodeList[index - 1];

                    averageTouch = inputNode.point;
                    // The previous node's time is below the limit, or the loop would have stopped
                    // earlier, so the divisor is positive.
                    averageTouch -= (inputNode.point - previousNode.point) * (timeToSubtract / (inputNode.time - previousNode.time));

                    break;
                }
            }
        }

        // Normalizing a zero vector gives zero, so a point equal to the first node yields no
        // direction.
        return (averageTouch - inputNodeList[0].point).normalized;
    }
    
    /// <summary>
    /// Gets kick strength from input trajectory line. 
    /// First calculates 0.16 seconds in advance position of the last touch, using current touch position and touch time.
    /// Then subtracts the caculated position from the the first position of the input trajectory, and returns its length relative to the maximum line length, at most 1.
    /// </summary>
    /// <returns>The kick strength magnitude.</returns>
    public float GetKickStrength() {
        Vector2 averageTouch = Vector2.zero;
        
        // Precondition: at least one node. With none, key -1 is looked up and throws.
        InputNode lastInputNode = inputNodeList[inputNodeList.Count - 1];
        
        if (lastInputNode.time < TIME_LIMIT_FOR_KICK_STRENGTH) {
            averageTouch = lastInputNode.point;
        } else {
            foreach (int index in inputNodeList.Keys) {
                InputNode inputNode = inputNodeList[index];
                
                averageTouch = inputNode.point;
                if (inputNode.time >= TIME_LIMIT_FOR_KICK_STRENGTH) {
                    float timeToSubtract = inputNode.time - TIME_LIMIT_FOR_KICK_STRENGTH;
                    
                    if (index == 0) {
                        return 0f;
                    }
                    
                    InputNode previousNode = inputNodeList[index - 1];
                    
                    averageTouch = inputNode.point;
                    averageTouch -= (inputNode.point - previousNode.point) * (timeToSubtract / (inputNode.time - previousNode.time));
                    
                    break;
                }
            }
        }
        
        // E.g. a 1080-pixel screen gives a maximum of 1026; a 513-pixel reach gives 0.5. Anything
        // longer is capped at 1.
        float kick_strength = (averageTouch - inputNodeList[0].point).magnitude / InputTrajectory.MAX_TOTAL_LINE_LENGTH_FOR_KICK_STRENGTH;
        kick_strength = kick_strength > 1f ? 1f : kick_strength;
        this.KickStrength = kick_strength;
        return this.KickStrength;
    }

    /// <summary>
    /// Gets the projection of a point onto a line, defined with two points.
    /// </summary>
    /// <returns>The projected point on the line.</returns>
    public static Vector2 PointProjectionOntoLine (Vector2 a, Vector2 b, Vector2 p) {
        Vector2 direction = (b-a);
        Vector2 normalized = direction.normalized;
        // Unit left-hand normal of the chord. If a equals b it is zero, and the point itself is
        // returned.
        Vector2 normal_vector = new Vector2 (-normalized.y, normalized.x);
        Vector2 local_vector = p - a;
        float distance = Vector2.Dot (local_vector, normal_vector);
        return p - normal_vector * distance;
    }

    /// <summary>
    /// Unsigned distance to the infinite line; if a equals b the result is 0.
    /// </summary>
    public static float MinDistanceFromPointToLine (Vector2 a, Vector2 b, Vector2 p) {
        Vector2 direction = (b-a);
        Vector2 normalized = direction.normalized;
        Vector2 normal_vector = new Vector2 (-normalized.y, normalized.x);
        Vector2 local_vector = p - a;
        return Mathf.Abs(Vector2.Dot (local_vector, normal_vector));
    }

    public void PrintInput() {
        foreach (int index in this.inputNodeList.Keys) {
            InputNode inputNode = this.inputNodeList[index];
            Debug.LogWarning("INPUT[" + index + "] = " + inputNode.time);
        }
    }
    
    /// <summary>
    /// Calculates the swerve of the input.
    /// </summary>
    /// <returns>The swerve.</returns>
    public float CalculateAndAnalyseInput() {
        float swerve = 0f;
        // With two or fewer nodes the chord passes through every node, so there is no swerve.
        if (this.inputNodeList.Count <= 2) {
            return swerve;
        }

        InputNode firstInputNode = this.inputNodeList[0];
        InputNode lastInputNode = this.inputNodeList[this.inputNodeList.Count - 1];

        Vector2 firstToLastNode = lastInputNode.point - firstInputNode.point;
        float farthestNodeDistanceFromInputLine = 0f;
        // Cleared each call so an index from an earlier, longer chord does not survive. If every
        // node lies on the chord it stays -1 and the lock block is skipped.
        this.farthestInputIndex = -1;

        float totalLineLength = 0f;
        foreach (int index in this.inputNodeList.Keys) {
            InputNode inputNode = this.inputNodeList[index];
            totalLineLength += inputNode.lengthToThePoint;
            float distanceToLine = InputTrajectory.MinDistanceFromPointToLine(firstInputNode.point, lastInputNode.point, inputNode.point);
            if (distanceToLine > farthestNodeDistanceFromInputLine) { 
                farthestNodeDistanceFromInputLine = distanceToLine;
                this.farthestInputIndex = index;
            }
        }

        if (this.inputNodeList.ContainsKey(farthestInputIndex)) {
            Vector3 farthestPoint = inputNodeList[farthestInputIndex].point;
            farthestProjection = InputTrajectory.PointProjectionOntoLine(firstInputNode.point, lastInputNode.point, farthestPoint);
            // The sign of the x part of the vector from the farthest node to the chord. Mathf.Sign
            // gives 1 for zero, so a purely vertical offset counts as +1.
            float currentSwerveSign = Mathf.Sign(Vector3.Dot(Vector3.right, (this.farthestProjection - farthestPoint).normalized));
            #region Swerve Direction Lock
            // this.Swerve is still the previous call's result here. The lock is taken once that
            // exceeds 0.2 and holds until Finilize.
            if (this.Swerve > this.SWERVE_DIRECTION_LOCK_LIMIT && this.isSwerveDirectionLocked == false) {
                this.isSwerveDirectionLocked = true;
                this.lockedSwerveDirection = currentSwerveSign;
            }

            if (this.isSwerveDirectionLocked == false) {
                SwerveDirection = currentSwerveSign;
            }

            if (this.isSwerveDirectionLocked && this.lockedSwerveDirection * currentSwerveSign < 0) {
                return this.previousSwerve;
            }
            #endregion
        }

        // The ratio is never negative, since the distance is unsigned; direction lives only in
        // SwerveDirection. E.g. 60 px off a 400 px chord gives 0.15, divided by 0.45 gives 0.333.
        swerve = firstToLastNode.magnitude > 0f ? farthestNodeDistanceFromInputLine / firstToLastNode.magnitude : 0f;
        swerve = Mathf.Abs(swerve) > MAX_SWERVE ? MAX_SWERVE * Mathf.Sign(swerve) : swerve;
        swerve = Mathf.Abs(swerve) < MIN_SWERVE ? 0f : swerve;
        swerve = swerve / MAX_SWERVE;

        float swervePixelDistance = farthestNodeDistanceFromInputLine / this.SWERVE_PIXEL_LENGTH; //Equals to %100 swerve
        swervePixelDistance = swervePixelDistance > 1f ? 1f : swervePixelDistance;
        // Small pixel bulges are scaled down to 30% at least. With 60 of 160 px the factor is 0.3
        // + 0.7 × 0.375 = 0.5625, so swerve becomes about 0.19.
        float distanceAffectOfSwerveMagnitude = (1f - AFFECT_OF_SWERVE_MAGNITUDE) + AFFECT_OF_SWERVE_MAGNITUDE * swervePixelDistance;
        swerve *= distanceAffectOfSwerveMagnitude;

        return swerve;
    }
}
