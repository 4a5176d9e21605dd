/*
 * Scales the object by one curve and sets its material alpha by another over ANIMATION_TIME
 * seconds, then destroys the object. Both curves are read with time normalized, so 0 is the start
 * and 1 the end.
 */
using UnityEngine;

public class GrowAnimation : MonoBehaviour {

    float currentTime;
    Vector3 initialScale;
    public AnimationCurve animationCurve;
    public AnimationCurve alphaCurve;
    public float ANIMATION_TIME = 0.2f;

    // Use this for initialization
    void Start () {
        currentTime = 0;
        initialScale = transform.localScale;
    }
	
	// Update is called once per frame
	void Update () {
        DoAnimation();

        if (currentTime > ANIMATION_TIME)
            Destroy(gameObject);
    }

    void DoAnimation() {
        currentTime += Time.deltaTime;
        // For example, 0.1 s of 0.2 s gives 0.5. On the final frame the value can exceed 1.
        float normalizedTime = currentTime/ANIMATION_TIME;

        // Interpolate using curve.
        transform.localScale = initialScale * animationCurve.Evaluate(normalizedTime);

        // Update alpha.
        Color c = renderer.material.color;
        c.a = alphaCurve.Evaluate(normalizedTime);
        renderer.material.color = c;
    }
}
