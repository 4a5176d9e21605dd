/*
 * Base component for immediate-mode GUI that draws at a 1024-pixel-wide reference layout scaled to
 * the real screen. Awake measures the center and scale once and then calls the DoStart hook. Each
 * OnGUI pass, while Visible, wraps the subclass's DoOnGUI in a scale around the center.
 */
using UnityEngine;
 
public class GUIGeneral : MonoBehaviour
{
    protected Vector2 center;
    protected float defaultWidth = 1024;
    protected float scale = 1.0f;
    protected float scaleInverse = 1.0f;
    public bool Visible = true;
 
    protected virtual void Awake()
    {
        center.x = Screen.width / 2f;
        center.y = Screen.height / 2f;
        // On a 2048-pixel screen, scale is 2 and scaleInverse is 0.5.
        scale = Screen.width / defaultWidth;
        scaleInverse = 1/scale;
        DoStart();
    }
     
    public virtual void DoStart()
    {
    }
 
    void OnGUI()
    {
        if (Visible)
        {
            GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(center.x, center.y));
            DoOnGUI();
            GUIUtility.ScaleAroundPivot(new Vector2(scaleInverse, scaleInverse), new Vector2(center.x, center.y));
        }
    }
 
    protected virtual void DoOnGUI()
    {
    }
}
