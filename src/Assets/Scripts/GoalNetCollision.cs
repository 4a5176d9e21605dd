/*
 * Handles ball contact with a goal net panel. It optionally spawns a cloth-forcing sphere,
 * deflects the ball using colliderNormal, removes swerve and trail, and triggers the net
 * animation. Front and back contacts differ only in the sign of the normal.
 */
using UnityEngine;

public class GoalNetCollision : MonoBehaviour
{
    private const float REFLECT_VELOCITY_COEFFICIENT = 0.8f;
    private const float REFLECTED_VELOCITY_MAGNITUDE = 0.4f;

    public bool isClothActive;
    public Vector3 colliderNormal;

    InteractiveCloth cloth;
    ClothRenderer clothRenderer;

    /// <summary>
    /// With cloth inactive, the cloth is switched off, the renderer is left on, and the
    /// ClothEnabled setter ignores later calls. With cloth active, the setter turns both off here
    /// until it is called with true.
    /// </summary>
    void Awake()
    {
        cloth = GetComponent<InteractiveCloth> ();
        clothRenderer = GetComponent<ClothRenderer> ();

        ClothEnabled = false;
        if (!isClothActive)
        {
            cloth.enabled = false;
            clothRenderer.enabled = true;
        }
    }

    public bool ClothEnabled
    {
        set
        {
            if (!isClothActive)
                return;

            cloth.enabled = value;
            clothRenderer.enabled = value;
        }
    }

    public void DeflectBall (Collider other, Vector3 normal)
    {
        Vector3 velocity = BallPhysics.Instance.Velocity;
        // Each axis adds 2·v·n for that axis alone. With normal (0,0,-1), v (2,1,10) becomes
        // (2,1,-10), a mirror for a unit axis-aligned normal.
        velocity += new Vector3 (velocity.x * normal.x, velocity.y * normal.y, velocity.z * normal.z)*2f;
        // The speed test uses the velocity before deflection; above 15, the result keeps 20%.
        velocity *= (BallPhysics.Instance.Velocity.magnitude > 15f ? 0.2f : 1f);
        BallPhysics.Instance.Velocity = velocity;
    }

    public void OnMyTriggerEnter (Collider other, RaycastHit hit)
    {
        if (isClothActive)
        {
            NetForcerSphereBehaviour.CreateInstance (transform, hit.point);
        }
        DeflectBall (other, colliderNormal);
        BallPhysics.Instance.Swerve = 0f; // no swerve afterwards
        BallPhysics.Instance.EnableBallTrail (false);
        NetBoneAnimator.Instance.AnimateNet ();
    }

    public void OnMyBacksurfaceTriggerEnter (Collider other, RaycastHit hit)
    {
        if (isClothActive)
        {
            NetForcerSphereBehaviour.CreateInstance (transform, hit.point);
        }
        DeflectBall (other, -1f*colliderNormal);
        BallPhysics.Instance.Swerve = 0f; // no swerve afterwards
        BallPhysics.Instance.EnableBallTrail (false);
        NetBoneAnimator.Instance.AnimateNet ();
    }
}
