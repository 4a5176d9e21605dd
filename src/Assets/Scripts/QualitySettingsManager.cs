/*
 * Component whose Start hook is empty, so it holds no state and does nothing.
 */
using UnityEngine;
 
public class QualitySettingsManager : MonoBehaviour
{
    protected void Start ()
    {
    }
}
