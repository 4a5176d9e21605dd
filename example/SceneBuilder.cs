using UnityEngine;

/// <summary>
/// Builds, in code, the scene the game's scripts expect: the objects, their components and the
/// inspector values a Unity scene would give them, with blank placeholders for the art.
/// </summary>
public static partial class SceneBuilder
{
	#region Geometry

	// The goal mouth, as GoalArea holds it: the kicker shoots towards +z.
	static readonly float GOAL_Z = GoalArea.Instance.leftBottom.z;
	static readonly float GROUND_Y = GoalArea.Instance.leftBottom.y;
	static readonly float CROSSBAR_Y = GoalArea.Instance.leftTop.y;
	static readonly float POST_X = GoalArea.Instance.rightBottom.x;
	const float BAR_THICKNESS = 0.12f;
	const float NET_DEPTH = 2f;
	// The goal is counted a little behind the goal line, after the targets, cards and circles hung in the goal (cards 0.3 m behind it).
	static readonly float GOAL_PHANTOM_AREA_Z = GOAL_Z + 0.35f;
	const float BALL_RADIUS = 0.11f;

	#endregion

	#region Public API

	/// <summary>
	/// Loads the game's scene: the free edition's when freeMode is set.
	/// </summary>
	public static void Build(bool freeMode)
	{
		Engine.LoadScene(() => BuildObjects(freeMode));
	}

	#endregion

	// Components are added in the order their Start must run: the language first, then the GUI, then the audio, then the game manager,
	// whose turn to the menu cross fades the menu music onto the music source, so that the stadium sound plays on the stadium source.
	static void BuildObjects(bool freeMode)
	{
		BuildLanguageManager();
		BuildGui();
		BuildAudio();
		GameManager gameManager = BuildGameManager(freeMode);
		BuildGameCenterGuiManager();

		BuildFolders();
		// The ball is built before the input, goal and keeper, which each take the ball or its
		// object.
		BallPhysics ballPhysics = BuildKickGroupAndBall();
		BuildInput(ballPhysics.gameObject);
		BuildGoal(gameManager, ballPhysics);
		BuildGoalKeeper(ballPhysics);
		BuildStadium();
		BuildGenerators();
	}

	#region Placeholders

	/// <summary>
	/// With no parent the object sits at the root, so the local position is also its world
	/// position.
	/// </summary>
	static GameObject Create(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
		}
		go.transform.localPosition = localPosition;
		return go;
	}

	static GameObject Create(string name, Transform parent)
	{
		return Create(name, parent, Vector3.zero);
	}

	static BoxCollider AddBox(GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	static T AddRenderer<T>(GameObject go, Material material) where T : Renderer
	{
		T renderer = go.AddComponent<T>();
		renderer.material = material;
		return renderer;
	}

	static Renderer AddRenderer(GameObject go, Material material)
	{
		return AddRenderer<Renderer>(go, material);
	}

	static Texture2D Texture(string name, int width, int height)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}

	static Material Material(string name, Color color)
	{
		Material material = new Material("Diffuse");
		material.name = name;
		material.color = color;
		return material;
	}

	static AnimationClip Clip(string name, float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	// Keys as pairs of time and value.
	static AnimationCurve Curve(params float[] timesAndValues)
	{
		// An odd count drops the last, unpaired value. Example: Curve(0, 0, 1, 2) gives a key at
		// time 0 with value 0 and a key at time 1 with value 2.
		Keyframe[] keys = new Keyframe[timesAndValues.Length / 2];
		for (int i = 0; i < keys.Length; i++)
		{
			keys[i] = new Keyframe(timesAndValues[2 * i], timesAndValues[2 * i + 1]);
		}
		return new AnimationCurve(keys);
	}

	static TextAsset TextResource(string name)
	{
		// Returns null when no resource has that name or when the resource is not a TextAsset.
		return Resources.Load(name) as TextAsset;
	}

	#endregion
}
