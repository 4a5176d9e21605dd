using System;
using UnityEngine;

public class MomentaryBallPhysicsData {
	public Vector3 position;
	public Vector3 velocity;
	public float swerve;
	
	public MomentaryBallPhysicsData(){

	}	
	
	public void Parse(string dataStr) {
		string[] fixedData = dataStr.Split(';');
		string[] positionData = fixedData[0].Split(',');
		position.x = float.Parse(positionData[0]);
		position.y = float.Parse(positionData[1]);
		position.z = float.Parse(positionData[2]);

		string[] velocityData = fixedData[1].Split(',');
		velocity.x = float.Parse(velocityData[0]);
		velocity.y = float.Parse(velocityData[1]);
		velocity.z = float.Parse(velocityData[2]);
		
		swerve = float.Parse(fixedData[2]);		
	}
	
	public override string ToString(){
		return string.Empty + position.x + "," + position.y + ", " + position.z + ";" + velocity.x + "," + velocity.y + "," + velocity.z + ";" + swerve;
	}
	
	public void Print(){
		Debug.LogWarning("[ " + position.x + ", " + position.y + ", " + position.z + " ]; [ " +
				velocity.x + ", " + velocity.y + ", " + velocity.z + " ]; " + swerve);
	}
}
