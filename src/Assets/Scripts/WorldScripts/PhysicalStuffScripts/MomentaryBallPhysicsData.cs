/*
 * Holds one snapshot of the ball's position, velocity and swerve, and converts it to and from the
 * text "px,py, pz;vx,vy,vz;swerve" using the invariant culture. Output from ToString can therefore
 * be fed back into Parse.
 */
using System;
using System.Globalization;
using UnityEngine;

public class MomentaryBallPhysicsData {
	public Vector3 position;
	public Vector3 velocity;
	public float swerve;
	
	public MomentaryBallPhysicsData(){

	}	
	
	/// <summary>
	/// Missing sections or components throw IndexOutOfRangeException, and bad numbers throw
	/// FormatException. The space after the second comma is accepted because float.Parse allows
	/// leading white space.
	/// </summary>
	public void Parse(string dataStr) {
		string[] fixedData = dataStr.Split(';');
		string[] positionData = fixedData[0].Split(',');
		position.x = float.Parse(positionData[0], CultureInfo.InvariantCulture);
		position.y = float.Parse(positionData[1], CultureInfo.InvariantCulture);
		position.z = float.Parse(positionData[2], CultureInfo.InvariantCulture);

		string[] velocityData = fixedData[1].Split(',');
		velocity.x = float.Parse(velocityData[0], CultureInfo.InvariantCulture);
		velocity.y = float.Parse(velocityData[1], CultureInfo.InvariantCulture);
		velocity.z = float.Parse(velocityData[2], CultureInfo.InvariantCulture);
		
		swerve = float.Parse(fixedData[2], CultureInfo.InvariantCulture);		
	}
	
	public override string ToString(){
		return string.Format(CultureInfo.InvariantCulture, "{0},{1}, {2};{3},{4},{5};{6}", position.x, position.y, position.z, velocity.x, velocity.y, velocity.z, swerve);
	}
	
	public void Print(){
		Debug.LogWarning("[ " + position.x + ", " + position.y + ", " + position.z + " ]; [ " +
				velocity.x + ", " + velocity.y + ", " + velocity.z + " ]; " + swerve);
	}
}
