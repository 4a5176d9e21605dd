/*
 * Copies the inspector-assigned goalBars array into BarList once at init, so other code can read
 * the bars as a list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoalKeepBarsCollide : Base.SingletonBehaviour<GoalKeepBarsCollide>
{
    public GameObject[] goalBars;

    public List<GameObject> BarList { get; protected set; }

    protected override void OnInit()
    {
        BarList = new List<GameObject> ();

        foreach (GameObject go in goalBars)
        {
            BarList.Add (go);
        }
    }
}
