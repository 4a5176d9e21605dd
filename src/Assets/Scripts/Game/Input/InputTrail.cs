using System.Collections.Generic;
using UnityEngine;
using Base;

/// <summary>
/// Maps screen input onto a plane in front of the trail camera and builds GL line lists for
/// direction, strength and the remaining curve.
/// </summary>
public class InputTrail : SingletonBehaviour<InputTrail> 
{
	#region Variables
	public GameObject cameraForTrailInput;												// Camera for drawing trail purpose
	public GameObject directionCylinder;												// Direction of the input of the ball
	public GameObject directionCylinderUpper;											// Upper direction of the input of the ball
	
	private Transform selfTransform;													// Transform reference
	private TrailRenderer selfTrailRenderer;											// Trail renderer reference
	private LineRenderer selfLineRenderer;												// Line renderer reference
	private Transform inputProjectionPlane;												// Project plane for the input trail
	
	// GL RENDERING DATA
	private InputNode[] projectedPointList;												// List of projected input node points, that is passed to read and pass to bezier curve to calculate the drawing of the player
	private InputNode[] originalPointList;												// List of original input node points, that is passed to read and pass to bezier curve to calculate the drawing of the player
	
	private Vector3[] projectedDirectionPointList;										// List of original input node points, that is passed to read and pass to bezier curve to calculate the direction line
	private Vector3[] projectedStrengthPointList;										// List of original input node points, that is passed to read and pass to bezier curve to calculate the strength line
	private Vector3[] projectedRemainingPointList;										// List of original input node points, that is passed to read and pass to bezier curve to calculate the remaining curve
	private Vector3[] curvePointList;													// List of original input node points, that is passed to read and pass to bezier curve to calculate the furthest distance that will be registered in current updated trajectory
	
	private Material lineMaterial;														// Line material, used to draw GL drawings
	
	private Vector3 endingStrengthPoint					= Vector3.zero;					// ending strength point where the GL drawing stops
	#endregion
	
	#region Properties
	public Transform Transform_ 					{get {return selfTransform;}}		// SELF TRANSFORM
	public TrailRenderer TrailRenderer_ 			{get {return selfTrailRenderer;}}	// TrailRenderer component
	public LineRenderer LineRenderer_ 				{get {return selfLineRenderer;}}	// LineRenderer component
	public Transform InputProjectionPlane			{get {return inputProjectionPlane;}}// Projection plane
	#endregion
	
	#region SingletonImplementation
	protected override void OnInit()
	{
		selfTransform 							= transform;
		selfTrailRenderer 						= GetComponent<TrailRenderer>();
		selfLineRenderer						= GetComponent<LineRenderer>();
		
		// A child named ProjectionPlane must exist under the trail camera, because every
		// projection below uses it.
		inputProjectionPlane					= cameraForTrailInput.transform.FindChild("ProjectionPlane");
		
		// Inline shader: alpha-blended vertex colours with no depth write and no culling, so the
		// lines draw over the scene.
		lineMaterial							= new Material ("Shader \"Lines/Colored Blended\" {" +
																	"SubShader { Pass {" +
																	"\tBindChannels { Bind \"Color\",color }" +
																	"\tBlend SrcAlpha OneMinusSrcAlpha" +
																	"\tZWrite Off Cull Off Fog { Mode Off }} } }" );
		// HideAndDontSave keeps the runtime material out of the hierarchy and out of saved scenes.
		lineMaterial.hideFlags					= HideFlags.HideAndDontSave;
		lineMaterial.shader.hideFlags			= HideFlags.HideAndDontSave;	
	}	
	#endregion
	
	#region GameImplementation
	/// <summary>
	/// Map the game screen input to our input projection plane
	/// </summary>
	/// <param name="point">Screen position of the input</param>
	/// <param name="nodeIndex">Index of the node to update</param>
	public void AddInputSphereOnScreenPlane(Vector3 point, int nodeIndex)
	{
		Vector3 projectedPoint								= cameraForTrailInput.camera.ScreenToViewportPoint(point);
		// Viewport coordinates (0..1) are used as local coordinates of the projection plane, then
		// moved 10 units back along the camera's forward axis. The same mapping repeats below.
		projectedPoint 									= inputProjectionPlane.TransformPoint(projectedPoint) - cameraForTrailInput.camera.transform.forward * 10.0f;

		selfTransform.position					= projectedPoint;
		
		int countList							= MouseInputs.Instance.TheInputTrajectory.Count;
		
		// Both arrays are rebuilt from the whole trajectory on every call, and nodeIndex is not
		// read.
		projectedPointList						= new InputNode[countList];
		originalPointList						= new InputNode[countList];
		
		for(int i = 0; i < countList; i++)
		{
			originalPointList[i]				= MouseInputs.Instance.TheInputTrajectory[i];
			projectedPoint 								= cameraForTrailInput.camera.ScreenToViewportPoint(MouseInputs.Instance.TheInputTrajectory[i].point);
			projectedPoint   								= inputProjectionPlane.TransformPoint(projectedPoint) - cameraForTrailInput.camera.transform.forward * 10.0f;
			
			InputNode projectedNode						= new InputNode();
			projectedNode.point							= projectedPoint;
			// Projected nodes keep only point and time, and their other fields stay at defaults.
			projectedNode.time							= MouseInputs.Instance.TheInputTrajectory[i].time;

			projectedPointList[i]				= projectedNode;
		}
	}
    
    /// <summary>
    /// Update the GL fields
    /// </summary>
    public void CreateLineOutputData()
    {
		Vector3 projectedPoint											= Vector3.zero;
		
		// With no input, the line lists from the previous call stay as they are.
		if(MouseInputs.Instance.TheInputTrajectory == null || MouseInputs.Instance.TheInputTrajectory.Count == 0)
		{
			return;
		}
    	
		// First, Update the trajectory of the player directions
		projectedDirectionPointList							= new Vector3[Mathf.Min(MouseInputs.Instance.TheInputTrajectory.Count, 4) + 1];
		for(int i = 0; i < projectedDirectionPointList.Length - 1; i++)
		{
			Vector3 originalPoint									= MouseInputs.Instance.TheInputTrajectory[i].point;
			projectedPoint 											= cameraForTrailInput.camera.ScreenToViewportPoint(originalPoint);
			projectedPoint   											= inputProjectionPlane.TransformPoint(projectedPoint) - cameraForTrailInput.camera.transform.forward * 10.0f;
			
			projectedDirectionPointList[i]					= projectedPoint;
		}
		projectedDirectionPointList[projectedDirectionPointList.Length - 1]				= projectedDirectionPointList[0];
		
		
		// Second, Update the trajectory fo the player strength
		if(MouseInputs.Instance.TheInputTrajectory.Count <= 4)
		{
			endingStrengthPoint				= MouseInputs.Instance.TheInputTrajectory[MouseInputs.Instance.TheInputTrajectory.Count - 1].point;
			return;
		}
		
		int endTrajectoryCurvePoint							= -1;
		Vector3 endTrajPoint								= Vector3.zero;
		
		List<Vector3> strengthPointList						= new List<Vector3>();
		
		InputNode lastNode									= MouseInputs.Instance.TheInputTrajectory[MouseInputs.Instance.TheInputTrajectory.Count - 1];
		// The whole swipe ended inside the time limit, so every point from index 3 on forms the
		// strength line.
		if(lastNode.time < InputTrajectory.TIME_LIMIT_FOR_KICK_STRENGTH)
		{
			for(int i = 3; i < MouseInputs.Instance.TheInputTrajectory.Count; i++)
			{
				Vector3 originalPoint								= MouseInputs.Instance.TheInputTrajectory[i].point;
				projectedPoint 										= cameraForTrailInput.camera.ScreenToViewportPoint(originalPoint);
				projectedPoint   										= inputProjectionPlane.TransformPoint(projectedPoint) - cameraForTrailInput.camera.transform.forward * 10.0f;
				
				strengthPointList.Add(projectedPoint);
			}
			projectedStrengthPointList					= strengthPointList.ToArray();
			endingStrengthPoint							= MouseInputs.Instance.TheInputTrajectory[MouseInputs.Instance.TheInputTrajectory.Count - 1].point;
			return;
		}
		
		for(int i = 3; i < MouseInputs.Instance.TheInputTrajectory.Count; i++)
		{
			InputNode inputNode								= MouseInputs.Instance.TheInputTrajectory[i];
			if(inputNode.time >= InputTrajectory.TIME_LIMIT_FOR_KICK_STRENGTH)
			{
				// Interpolates back to the exact time limit. Example: previous node at t=0.2, this
				// node at 0.3, limit 0.25 gives factor 0.05/0.1 = 0.5, the midpoint.
				// endingStrengthPoint stays in screen space.
				float lerpingFactor							= inputNode.time - InputTrajectory.TIME_LIMIT_FOR_KICK_STRENGTH;
				InputNode prevNode							= MouseInputs.Instance.TheInputTrajectory[i - 1];
				Vector3 strengthEndPoint								= inputNode.point - (inputNode.point - prevNode.point) * (lerpingFactor / (inputNode.time - prevNode.time));
				
				endingStrengthPoint							= strengthEndPoint;

				projectedPoint 										= cameraForTrailInput.camera.ScreenToViewportPoint(strengthEndPoint);
				projectedPoint   										= inputProjectionPlane.TransformPoint(projectedPoint) - cameraForTrailInput.camera.transform.forward * 10.0f;
				
				endTrajectoryCurvePoint						= i;
				endTrajPoint								= projectedPoint;
				
				strengthPointList.Add(projectedPoint);
				
				break;
			}
					
			Vector3 originalPoint								= MouseInputs.Instance.TheInputTrajectory[i].point;
			projectedPoint 											= cameraForTrailInput.camera.ScreenToViewportPoint(originalPoint);
			projectedPoint   											= inputProjectionPlane.TransformPoint(projectedPoint) - cameraForTrailInput.camera.transform.forward * 10.0f;
			
			strengthPointList.Add(projectedPoint);
		}
		projectedStrengthPointList						= strengthPointList.ToArray();

		// No node reached the limit, so the remaining and curve lists keep their old values.
		if(endTrajectoryCurvePoint < 0)
		{
			return;
		}
		
		strengthPointList.Clear();
		// The remaining curve starts at the interpolated cut point and continues from node i.
		strengthPointList.Add(endTrajPoint);
		
		for(int i = endTrajectoryCurvePoint; i < MouseInputs.Instance.TheInputTrajectory.Count; i++)
		{
			Vector3 originalPoint							= MouseInputs.Instance.TheInputTrajectory[i].point;
			projectedPoint 										= cameraForTrailInput.camera.ScreenToViewportPoint(originalPoint);
			projectedPoint   										= inputProjectionPlane.TransformPoint(projectedPoint) - cameraForTrailInput.camera.transform.forward * 10.0f;
									
			strengthPointList.Add(projectedPoint);
		}
		projectedRemainingPointList						= strengthPointList.ToArray();
		
		// Third, Update the GL bezier curve
		curvePointList									= new Vector3[2];
		// Curve line from FarthestProjection to the point of the farthest input, both projected.
		Vector3 orPointBeg								= MouseInputs.Instance.TheInputTrajectory.FarthestProjection;
		projectedPoint 											= cameraForTrailInput.camera.ScreenToViewportPoint(orPointBeg);
		projectedPoint   											= inputProjectionPlane.TransformPoint(projectedPoint) - cameraForTrailInput.camera.transform.forward * 10.0f;
		
		curvePointList[0]								= projectedPoint;
		
		Vector3 orPointEnd								= MouseInputs.Instance.TheInputTrajectory[MouseInputs.Instance.TheInputTrajectory.FarthestInputIndex].point;
		orPointBeg										= orPointEnd;
		projectedPoint 											= cameraForTrailInput.camera.ScreenToViewportPoint(orPointBeg);
		projectedPoint   											= inputProjectionPlane.TransformPoint(projectedPoint) - cameraForTrailInput.camera.transform.forward * 10.0f;
		
		curvePointList[1]								= projectedPoint;
    }
    #endregion
    
    
    #region GL For Line Drawing Related
    
    private void OnGUI2()
    {
    	if (GUI.Button(new Rect(30, 300, 100, 100), "CLEAR"))
    	{
    		Destroy(GameObject.Find("DYNAMIC_GO_PARENT:Tracjectories"));
    	}
    	
    	if(originalPointList != null)
    	{
	    	for(int i = 0; i < originalPointList.Length; i++)
	    	{
	    		Vector3 sp				= originalPointList[i].point;
	    		// Trajectory points are centred on the screen. The half-screen shift and the
	    		// Screen.height flip turn them into GUI rect coordinates.
	    		sp						= new Vector2(sp.x + Screen.width/2, sp.y + Screen.height/2);
	    		
	    		GUI.Button(new Rect(sp.x, Screen.height - sp.y, 10, 10), "");    	
				GUI.Label(new Rect(sp.x + 20, Screen.height - sp.y - 10, 100, 20), originalPointList[i].time + "");
	    	}
	    	
	    	Vector3 begSp				= originalPointList[0].point;
    		begSp						= new Vector2(begSp.x + Screen.width/2, begSp.y + Screen.height/2);
    		
    		Vector3 edSp					= new Vector2(endingStrengthPoint.x + Screen.width/2, endingStrengthPoint.y + Screen.height/2);
	    	
    		float normalizedRangeEnd		= InputTrajectory.END_KICK_STRENGTH * InputTrajectory.MAX_TOTAL_LINE_LENGTH_FOR_KICK_STRENGTH;
    		GUI.Button(new Rect(20, Screen.height - (begSp.y + normalizedRangeEnd), 10, normalizedRangeEnd), "");    	
			
    		float normalizedRangeBeg		= InputTrajectory.START_KICK_STRENGTH * InputTrajectory.MAX_TOTAL_LINE_LENGTH_FOR_KICK_STRENGTH;
    		GUI.Button(new Rect(50, Screen.height - (begSp.y + normalizedRangeBeg), 10, normalizedRangeBeg), "");    	
			
    		GUI.Button(new Rect(80, Screen.height - (edSp.y), 10, Mathf.Abs(edSp.y - begSp.y)), "");    	
    	}
    }
    
    private void OnRenderObject2()
    {
    	if(projectedDirectionPointList != null)
    		DrawLine(Color.blue, Color.blue, lineMaterial, projectedDirectionPointList);
    		
    	if(projectedStrengthPointList != null)
    		DrawLine(Color.red, Color.red, lineMaterial, projectedStrengthPointList);
    		
    	if(projectedRemainingPointList != null)
    		DrawLine(Color.green, Color.green, lineMaterial, projectedRemainingPointList);
    		
    	if(curvePointList != null)
    		DrawLine(Color.green, Color.green, lineMaterial, curvePointList);
    }
   
   /// <summary>
   /// Render GL line
   /// </summary>
	public static void DrawLine(Color beginLineColor, Color endLineColor, Material lineMaterial, Vector3[] linePoints) 
	{
	    // SetPass must come before GL.Begin so that the blended material applies.
	    lineMaterial.SetPass(0);
	 
	    GL.Begin(GL.LINES);
	    
	    // count is the number of segments, so fewer than two points draw nothing.
	    int count 		= linePoints.Length - 1;
	    float alphIt	= 0.0f;
	    for (int i = 0; i < count ; i++) 
	    {
	    	// alphIt rises over the first half of the segments and falls over the second. Example:
	    	// with count 4 it goes 0.25, 0.5, 0.25, 0, so the middle alpha drops to a*0.625.
	    	if(i < count/2)
	    	{
	    		alphIt		+= (1.0f/count);
	    	}
	    	else
	    	{
	    		alphIt		-= (1.0f/count);
	    	}
	    	
	    	float alph		= beginLineColor.a * (1.0f - alphIt) + beginLineColor.a/4.0f * alphIt;
	    	
	    	Color mixed		= Color.Lerp(beginLineColor, endLineColor, alphIt);
	    	mixed.a			= alph;
	        GL.Color(mixed);
	        
	        GL.Vertex3(linePoints[i].x, linePoints[i].y, linePoints[i].z);                        
	        GL.Vertex3(linePoints[i + 1].x, linePoints[i + 1].y, linePoints[i + 1].z); 
	    }
	    
	    GL.End();
	}
    #endregion

    public static float CalculateNormalizedKickStrengthWithinGoalHeights(float kickStrength)
    {
    	// Clamped to [0, 1], so strengths outside the start-end range saturate.
    	float _normalizedKickStrength		= (kickStrength - InputTrajectory.START_KICK_STRENGTH)/(InputTrajectory.END_KICK_STRENGTH - InputTrajectory.START_KICK_STRENGTH);
    	_normalizedKickStrength				= (_normalizedKickStrength > 1.0f) 	?	1.0f : _normalizedKickStrength;
    	return (_normalizedKickStrength < 0.0f)		?	0.0f				: _normalizedKickStrength;
    }
    
    
    public static float CalculateNormalizedKickDistance(float kickDistance)
    {
    	// Maps distances 15..45 to 0..1. Example: 30 gives 0.5, and 50 clamps to 1.
    	float _normalizedKickDistance		= (kickDistance - 15)/30.0f;
    	_normalizedKickDistance				= (_normalizedKickDistance > 1.0f) 	?	1.0f : _normalizedKickDistance;
    	return (_normalizedKickDistance < 0.0f)		?	0.0f				: _normalizedKickDistance;
    }
}
