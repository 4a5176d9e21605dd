/*
 * Places one or two bonus circles beside the current line of defenders before the next shot, and
 * tracks them so they can be destroyed before the next batch is made.
 * GenerateBonusCirclesForDefense reads the defender count from DefenseGenerator and the ball and
 * goal positions from BallKickGroupPoint. It then clears earlier circles through RemoveOldTargets
 * and instantiates the prefab under the scene object named "BonusCircles". Each circle is turned
 * by the camera angle and pushed sideways, perpendicular to the ball-to-goal direction, past one
 * end of the defenders. The shared list is the only record of live circles, so RemoveOldTargets
 * relies on every new circle being added to it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// This is a game manager class which handles creating objects,
/// destroying them after a certain time, and so on.
/// </summary>
public class BonusCircleGenerator : Base.SingletonBehaviour<BonusCircleGenerator> {
    
    #region Private / Protected Members

    public GameObject bonusCirclePrefab;

    /// <summary>
    /// Holds the BonusCollide of every circle currently placed; the property below hands out this
    /// same list, so callers can change it.
    /// </summary>
    private List<BonusCollide> generatedBonusCircles = new List<BonusCollide>();

    public List<BonusCollide> GeneratedBonusCircles {
        get {
            return generatedBonusCircles;
        }
    }

    #endregion

    #region Public API

    /// <summary>
    /// Destroys each tracked circle's GameObject and then empties the list, so the next call does
    /// not destroy the same objects again.
    /// </summary>
    public void RemoveOldTargets() {
        foreach(BonusCollide bonusCollide in generatedBonusCircles) {
            Destroy(bonusCollide.gameObject);
        }

        generatedBonusCircles.Clear();
    }

    /// <summary>
    /// Generates the bonus circles beside the defenses for the next offensive shot to come.
    /// </summary>
    public void GenerateBonusCirclesForDefense() {
        // With no defenders nothing is placed, and any earlier circles stay in the scene because
        // this return comes before RemoveOldTargets.
        if (DefenseGenerator.Instance.GeneratedDefenses.Count == 0) {
            return;
        }

        // Two random draws choose the layout: about a 20% chance that bonusBigCircle is true,
        // which makes both blocks below run. Otherwise multipleCircles picks between circle 1
        // alone (true, about 50%) and circle 0 alone (false).
        UnityEngine.Random.seed = (int) DateTime.Now.Ticks;
        bool bonusBigCircle = UnityEngine.Random.value < 0.2f;
        UnityEngine.Random.seed = (int) DateTime.Now.Ticks + (int) Time.realtimeSinceStartup; //So that prevents creating big/single mode extra points for the same seed
        bool multipleCircles = UnityEngine.Random.value < 0.5f;
        int sizeOfDefense = DefenseGenerator.Instance.GeneratedDefenses.Count;

        if (this.generatedBonusCircles.Count > 0) {
            this.RemoveOldTargets();
        }

        GameObject bonusCircles = GameObject.Find("BonusCircles");

        Vector3 goalPosition = BallKickGroupPoint.Instance.GoalPosition;
        Vector3 ballPosition = BallKickGroupPoint.Instance.BallPosition;
        // Setting the ball to the goal's height keeps the direction horizontal, so crossing it
        // with up gives a horizontal sideways axis.
        ballPosition.y = goalPosition.y;
        Vector3 ballToGoalDirection = goalPosition - ballPosition;
        float ballToGoalDistance = ballToGoalDirection.magnitude;
        // The base point lies DEFENSE_FREE_KICK_DISTANCE from the ball towards the goal. It is
        // then lifted by 0.8 plus 2% of the ball-to-goal distance, so a distance of 20 gives a
        // lift of 1.2.
        Vector3 ballParachuteEndPosition = BallKickGroupPoint.Instance.BallPosition + (ballToGoalDirection.normalized * DefenseGenerator.DEFENSE_FREE_KICK_DISTANCE);
        ballParachuteEndPosition = ballParachuteEndPosition + new Vector3(0f, 0.8f + ballToGoalDistance * 0.02f, 0f);
        Vector3 cross = Vector3.Cross(ballToGoalDirection, Vector3.up);
        float cameraAngle = GameManager.Instance.CameraAngle * Mathf.Rad2Deg;
        // The camera angle is stored in radians; it is converted to degrees and 90 is taken off to
        // get the yaw applied to each circle.
        float angleOfGoalInScreen = cameraAngle - 90f;
        
        
        GameObject bonusProgressCircle = null;
        BonusCollide bonusCollide = null;
        Quaternion quaternion = Quaternion.identity;

        if (multipleCircles == false || bonusBigCircle == true) {
            bonusProgressCircle = (GameObject)Instantiate(bonusCirclePrefab);
            bonusProgressCircle.name = "BonusCircle" + 0;
            bonusProgressCircle.transform.parent = bonusCircles.transform;
            
            quaternion = Quaternion.Euler(0,angleOfGoalInScreen,0);
            bonusProgressCircle.transform.rotation = quaternion * bonusProgressCircle.transform.rotation;
            
            // Offset along the sideways axis is (defenders + 1) * 0.5 spacings, so 4 defenders put
            // this circle 2.5 spacings to one side.
            bonusProgressCircle.transform.position = ballParachuteEndPosition + cross.normalized * ((sizeOfDefense + 1f) * 0.5f * DefenseGenerator.SPACE_BETWEEN_DEFENSE_PLAYERS);
            bonusProgressCircle.transform.localScale *= 0.7f;
            
            bonusCollide = bonusProgressCircle.GetComponent<BonusCollide>();
            bonusCollide.IsToBeDisabledAfterAnimation = false;
            this.generatedBonusCircles.Add(bonusCollide);
        }

        if (multipleCircles == true || bonusBigCircle == true) {
            bonusProgressCircle = (GameObject)Instantiate(bonusCirclePrefab);
            bonusProgressCircle.name = "BonusCircle" + 1;
            bonusProgressCircle.transform.parent = bonusCircles.transform;
            
            quaternion = Quaternion.Euler(0,angleOfGoalInScreen,0);
            bonusProgressCircle.transform.rotation = quaternion * bonusProgressCircle.transform.rotation;
            
            // On the opposite side the offset is (defenders + 3) * 0.5 spacings, so 4 defenders
            // put this circle 3.5 spacings away, one spacing further out than circle 0.
            bonusProgressCircle.transform.position = ballParachuteEndPosition - cross.normalized * ((sizeOfDefense + 3f) * 0.5f * DefenseGenerator.SPACE_BETWEEN_DEFENSE_PLAYERS);
            bonusProgressCircle.transform.localScale *= 0.7f;
            
            bonusCollide = bonusProgressCircle.GetComponent<BonusCollide>();
            bonusCollide.IsToBeDisabledAfterAnimation = false;
            this.generatedBonusCircles.Add(bonusCollide);
        }
    }
    #endregion
}
