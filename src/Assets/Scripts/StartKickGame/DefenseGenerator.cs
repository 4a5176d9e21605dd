using UnityEngine;
using System.Collections.Generic;
using Base;

public class DefenseGenerator : SingletonBehaviour<DefenseGenerator>
{
    /// <summary>
    /// Size of the player pool; no more than this many defenders are ever placed.
    /// </summary>
    private const int NUMBER_OF_DEFENSE_POOL    = 4;
    public const float DEFENSE_FREE_KICK_DISTANCE = 9.11f;
    public const float SPACE_BETWEEN_DEFENSE_PLAYERS = 0.7f;

    public GameObject defensePrefab;

    private List<PlayDefenseAnimations> defenseAnimatorList = new List<PlayDefenseAnimations>();
    /// <summary>
    /// Maps pool index 0–3 to each player's DefenseCollide. The same players are reused each round
    /// instead of being instantiated again.
    /// </summary>
    private Dictionary<int, DefenseCollide> defensePool = new Dictionary<int, DefenseCollide>();

    private List<DefenseCollide> generatedDefenses = new List<DefenseCollide>();
    public List<DefenseCollide> GeneratedDefenses
    {
        get
        {
            return generatedDefenses;
        }
    } 

    public int NumberOfDefenses
    {
        get;
        set;
    }

    public Vector3 PointAtOtherSideOfDefense
    {
        get;
        protected set;
    }

    public Vector3 PointAtLeftSideOfDefense
    {
        get;
        protected set;
    }

    public Vector3 PointAtRightSideOfDefense
    {
        get;
        protected set;
    }

    protected override void OnInit()
    {
        GameObject parentObj = GameObject.Find("Defenses");

        for (int i = 0; i < NUMBER_OF_DEFENSE_POOL; i++)
        {
            GameObject newDefense = Instantiate(this.defensePrefab) as GameObject;
            newDefense.name = "Defense" +i;
            newDefense.transform.parent = parentObj.transform;
            Vector3 pos = Vector3.zero;
            // Parks the player far below the pitch while it is unused.
            pos.y = -500.96603f;
            newDefense.transform.position = pos;

            DefenseCollide defenseCollide = newDefense.GetComponent<DefenseCollide>();

            defensePool.Add(i, defenseCollide);
        }
    }
    
    public void RemoveOldDefenses ()
    {
        foreach (DefenseCollide defense in generatedDefenses)
        {
            Vector3 pos = Vector3.zero;
            pos.y = -500.96603f;
            defense.transform.position = pos;
            // Restores the prefab rotation because generation turns players relative to their
            // current rotation.
            defense.transform.localRotation = this.defensePrefab.transform.localRotation;
        }
        generatedDefenses.Clear();
        defenseAnimatorList.Clear();
    }
    
    public void GenerateDefenseForBendItLikeGame(int difficultyLevel)
    {
        // No wall is placed in the Bend It Like game when there are no targets.
        if (TargetGenerator.Instance.GeneratedTargets.Count == 0)
        {
            return;
        }
        
        if (generatedDefenses.Count > 0)
        {
            RemoveOldDefenses();
        }
        
        Vector3 goalPoint   = BallKickGroupPoint.Instance.GoalPosition;
        Vector3 firstPoint  = BallKickGroupPoint.Instance.BallPosition;
        // Flattened to the goal's height so the direction to the goal is horizontal.
        firstPoint.y = goalPoint.y;
        
        Vector3 diff = goalPoint - firstPoint;
        // Starts from the unflattened ball position; the loop overwrites its height.
        Vector3 defenseLinePoint = BallKickGroupPoint.Instance.BallPosition + diff.normalized * DEFENSE_FREE_KICK_DISTANCE;
        // Horizontal direction perpendicular to the ball-to-goal line, along which the players are
        // spread.
        Vector3 vertical = Vector3.Cross(diff, Vector3.up);

        // CameraAngle is converted from radians to degrees, and the yaw applied is that value
        // minus 90.
        float angle = GameManager.Instance.CameraAngle * Mathf.Rad2Deg;
        float addAngle = angle - 90.0f;
        
        for (int defenseCount = Mathf.Min(NUMBER_OF_DEFENSE_POOL, NumberOfDefenses), j = 0; j < defenseCount; j++)
        {
            GameObject defenseClone = this.defensePool[j].gameObject;

            Quaternion q = Quaternion.Euler(0.0f, addAngle, 0.0f);
            // Applied on top of the current rotation. This only works because RemoveOldDefenses
            // restores the prefab rotation first.
            defenseClone.transform.rotation = q * defenseClone.transform.rotation ;
            
            defenseLinePoint.y = -5.966041f;
            // Offsets are centred on the line point. For 3 defenders, j = 0, 1, 2 gives −0.7, 0
            // and 0.7.
            defenseClone.transform.position = defenseLinePoint + vertical.normalized * ((j + 0.5f - NumberOfDefenses * 0.5f) * SPACE_BETWEEN_DEFENSE_PLAYERS);
            DefenseCollide clone = defenseClone.GetComponent<DefenseCollide>();
            generatedDefenses.Add(clone);
            
            PlayDefenseAnimations playerAnimator = defenseClone.GetComponent<PlayDefenseAnimations>();
            defenseAnimatorList.Add(playerAnimator);
        }
    }
    
    /// <summary>
    /// Same placement as the Bend It Like variant but without the target check, plus the side
    /// points computed below.
    /// </summary>
    public void GenerateDefenseForBeatTheKeeperGame(int difficultyLevel)
    {
        if (generatedDefenses.Count > 0)
        {
            RemoveOldDefenses();
        }
        
        Vector3 goalPoint   = BallKickGroupPoint.Instance.GoalPosition;
        Vector3 secondPoint = BallKickGroupPoint.Instance.BallPosition;
        secondPoint.y       = goalPoint.y;
        
        Vector3 diff = goalPoint - secondPoint;

        Vector3 defenseLinePoint = BallKickGroupPoint.Instance.BallPosition + diff.normalized * DEFENSE_FREE_KICK_DISTANCE;
        Vector3 vertical = Vector3.Cross(diff, Vector3.up);

        float angle = GameManager.Instance.CameraAngle * Mathf.Rad2Deg;
        float addAngle = angle - 90.0f;
        
        for (int defenseCount = Mathf.Min(NUMBER_OF_DEFENSE_POOL, NumberOfDefenses), j = 0; j < defenseCount; j++)
        {
            GameObject defenseClone = this.defensePool[j].gameObject;
            
            Quaternion q = Quaternion.Euler(0.0f, addAngle, 0.0f);
            defenseClone.transform.rotation = q * defenseClone.transform.rotation ;
            
            defenseLinePoint.y = -5.966041f;
            defenseClone.transform.position = defenseLinePoint + vertical.normalized * ((j + 0.5f - NumberOfDefenses * 0.5f) * DefenseGenerator.SPACE_BETWEEN_DEFENSE_PLAYERS);
            DefenseCollide clone = defenseClone.GetComponent<DefenseCollide>();
            generatedDefenses.Add(clone);
            
            PlayDefenseAnimations playerAnimator = defenseClone.GetComponent<PlayDefenseAnimations>();
            defenseAnimatorList.Add(playerAnimator);
        }

        // Lies past the last player's offset along the perpendicular. For 3 defenders it is 2.5 ×
        // 0.7 × 0.6 = 1.05 from the line point, raised to the ball's height.
        Vector3 pointAtOtherSide = defenseLinePoint + vertical.normalized * ((NumberOfDefenses - 0.5f) * DefenseGenerator.SPACE_BETWEEN_DEFENSE_PLAYERS * 0.6f);
        pointAtOtherSide.y = BallKickGroupPoint.Instance.BallPosition.y;
        PointAtOtherSideOfDefense = pointAtOtherSide;

        PointAtLeftSideOfDefense = PointAtOtherSideOfDefense;
        // Mirror point the same distance (1.05 for 3 defenders) on the other side, keeping the
        // ball's height.
        PointAtRightSideOfDefense = pointAtOtherSide - 2f * (vertical.normalized * ((NumberOfDefenses - 0.5f) * DefenseGenerator.SPACE_BETWEEN_DEFENSE_PLAYERS * 0.6f));
    }

    /// <summary>
    /// Acts only on players placed by the last generation, since RemoveOldDefenses clears this
    /// list.
    /// </summary>
    public void SwitchAllPlayersToIdlePose()
    {
        foreach (PlayDefenseAnimations playerAnimator in defenseAnimatorList)
        {
            playerAnimator.SwitchToIdlePose();
        }
    }

    public void PlayRandomDefenseAnimations()
    {
        foreach (PlayDefenseAnimations playerAnimator in defenseAnimatorList)
        {
            playerAnimator.PlayRandomAnimation();
        }
    }
}
