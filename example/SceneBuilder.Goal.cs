/*
 * Builds the goal frame, net, skill zones and the thin boxes in front of and around the goal, then
 * the goalkeeper with its bone rig and zone colliders, then the stadium's boards and crowd. Sizes
 * come from the shared constants GROUND_Y, CROSSBAR_Y, POST_X, BAR_THICKNESS, GOAL_Z, NET_DEPTH
 * and GOAL_PHANTOM_AREA_Z. Each builder hands what it makes to the components that use it:
 * BallPhysics gets the missed areas and the keeper's collide, and GameManager gets the net sides.
 * BuildGoal and BuildGoalKeeper take those components as arguments, so they must exist first.
 */
using UnityEngine;

public static partial class SceneBuilder
{
	#region Goal

	static void BuildGoal(GameManager gameManager, BallPhysics ballPhysics)
	{
		float goalHeight = CROSSBAR_Y - GROUND_Y;
		float goalMiddleY = (GROUND_Y + CROSSBAR_Y) * 0.5f;
		// POST_X is the inner edge of a post and outerX its outer edge, since the posts below are
		// centred half a BAR_THICKNESS beyond POST_X; outerY is likewise the top of the crossbar.
		float outerX = POST_X + BAR_THICKNESS;
		float outerY = CROSSBAR_Y + BAR_THICKNESS;
		GameObject goal = Create("Goal", null);

		// Across the net from side to side and up to the crossbar (BallPathPrecalculator maps the swipe to heights up to its top), facing away from the kicker.
		GameObject goalPhantomArea = Create("GoalPhantomArea", goal.transform, new Vector3(0f, goalMiddleY, GOAL_PHANTOM_AREA_Z));
		// The area is as wide as the frame's outside but only as high as the crossbar's underside,
		// and it sits at GOAL_PHANTOM_AREA_Z rather than GOAL_Z.
		AddBox(goalPhantomArea, Vector3.zero, new Vector3(2f * outerX, goalHeight, 0.02f));
		goalPhantomArea.AddComponent<GoalPhantomArea>();

		// Round the frame, on the goal line: wide of the posts and over the bar.
		GameObject missedPhantomAreas = Create("MissedPhantomAreas", goal.transform);
		// Each side area is 30 wide and centred 15 beyond outerX, so it spans outerX to outerX +
		// 30 and meets the post's outer edge. The top area runs from outerY to outerY + 15 across
		// 2 * outerX, filling the gap between the side areas above the crossbar.
		ballPhysics.missedPhantomAreas = new MissedPhantomArea[] {
			MissedPhantomArea("MissedPhantomAreaLeft", missedPhantomAreas.transform, -outerX - 15f, GROUND_Y - 0.5f, outerY + 15f, 30f),
			MissedPhantomArea("MissedPhantomAreaRight", missedPhantomAreas.transform, outerX + 15f, GROUND_Y - 0.5f, outerY + 15f, 30f),
			MissedPhantomArea("MissedPhantomAreaTop", missedPhantomAreas.transform, 0f, outerY, outerY + 15f, 2f * outerX)
		};

		// The posts and the crossbar, just outside the goal mouth.
		GameObject goalBars = Create("GoalBars", goal.transform);
		GoalKeepBarsCollide goalKeepBarsCollide = goalBars.AddComponent<GoalKeepBarsCollide>();
		// Each post reaches from GROUND_Y to outerY and spans POST_X to outerX. The crossbar spans
		// CROSSBAR_Y to outerY across the whole outer width, so it and the posts overlap in the
		// two top corners.
		float postHeight = outerY - GROUND_Y;
		goalKeepBarsCollide.goalBars = new GameObject[] {
			GoalBar("LeftPost", goalBars.transform, new Vector3(-POST_X - BAR_THICKNESS * 0.5f, GROUND_Y + postHeight * 0.5f, GOAL_Z), new Vector3(BAR_THICKNESS, postHeight, BAR_THICKNESS)),
			GoalBar("RightPost", goalBars.transform, new Vector3(POST_X + BAR_THICKNESS * 0.5f, GROUND_Y + postHeight * 0.5f, GOAL_Z), new Vector3(BAR_THICKNESS, postHeight, BAR_THICKNESS)),
			GoalBar("Crossbar", goalBars.transform, new Vector3(0f, CROSSBAR_Y + BAR_THICKNESS * 0.5f, GOAL_Z), new Vector3(2f * outerX, BAR_THICKNESS, BAR_THICKNESS))
		};

		// The net behind the frame; each normal is the one that GoalNetCollision.DeflectBall turns the ball back by (-1 on the net's axis).
		GameObject goalNet = Create("GoalNet", goal.transform, new Vector3(0f, GROUND_Y, GOAL_Z));
		AddRenderer(goalNet, Material("GoalNet", Color.white));
		goalNet.AddComponent<Animation>().AddClip(Clip("Take 001", 1.5f), "Take 001");
		goalNet.AddComponent<NetBoneAnimator>();
		// The side and top panels are centred halfway back, so they run from GOAL_Z to GOAL_Z +
		// NET_DEPTH and meet the back panel.
		float netMiddleZ = GOAL_Z + NET_DEPTH * 0.5f;
		gameManager.goalNetSides = new GameObject[] {
			GoalNetSide("NetBack", goalNet.transform, new Vector3(0f, goalMiddleY, GOAL_Z + NET_DEPTH), new Vector3(2f * outerX, outerY - GROUND_Y, 0.05f), Vector3.back),
			GoalNetSide("NetLeft", goalNet.transform, new Vector3(-outerX, goalMiddleY, netMiddleZ), new Vector3(0.05f, outerY - GROUND_Y, NET_DEPTH), Vector3.left),
			GoalNetSide("NetRight", goalNet.transform, new Vector3(outerX, goalMiddleY, netMiddleZ), new Vector3(0.05f, outerY - GROUND_Y, NET_DEPTH), Vector3.left),
			GoalNetSide("NetTop", goalNet.transform, new Vector3(0f, outerY, netMiddleZ), new Vector3(2f * outerX, 0.05f, NET_DEPTH), Vector3.down)
		};

		// The skill zones along the posts: the outer band by the post, the inner one beside it.
		GameObject skillzones = Create("Skillzones", goal.transform);
		AllSkillzoneColliders allSkillzoneColliders = skillzones.AddComponent<AllSkillzoneColliders>();
		// Each band is 0.5 wide. The outer one, centred 0.25 inside the post, covers POST_X - 0.5
		// to POST_X and reaches the post's inner edge. The inner one covers POST_X - 1 to POST_X -
		// 0.5, so the two touch; the left side mirrors this.
		allSkillzoneColliders.leftOuterSkillzone = Skillzone("LeftOuterSkillzone", skillzones.transform, -POST_X + 0.25f, goalMiddleY, goalHeight);
		allSkillzoneColliders.leftInnerSkillzone = Skillzone("LeftInnerSkillzone", skillzones.transform, -POST_X + 0.75f, goalMiddleY, goalHeight);
		allSkillzoneColliders.rightInnerSkillzone = Skillzone("RightInnerSkillzone", skillzones.transform, POST_X - 0.75f, goalMiddleY, goalHeight);
		allSkillzoneColliders.rightOuterSkillzone = Skillzone("RightOuterSkillzone", skillzones.transform, POST_X - 0.25f, goalMiddleY, goalHeight);
	}

	static MissedPhantomArea MissedPhantomArea(string name, Transform parent, float x, float bottom, float top, float width)
	{
		// The caller gives y as bottom and top edges but x as a centre: bottom 0 and top 10 give a
		// box centred at 5 and 10 high.
		GameObject go = Create(name, parent, new Vector3(x, (bottom + top) * 0.5f, GOAL_Z));
		AddBox(go, Vector3.zero, new Vector3(width, top - bottom, 0.02f));
		return go.AddComponent<MissedPhantomArea>();
	}

	static GameObject GoalBar(string name, Transform parent, Vector3 position, Vector3 size)
	{
		GameObject go = Create(name, parent, position);
		AddBox(go, Vector3.zero, size);
		AddRenderer(go, Material("GoalBar", Color.white));
		go.AddComponent<SingleGoalBarCollision>();
		return go;
	}

	static GameObject GoalNetSide(string name, Transform parent, Vector3 position, Vector3 size, Vector3 normal)
	{
		GameObject go = Create(name, parent);
		// Unlike the other helpers, the position goes on transform.position, the world position,
		// after the object is parented.
		go.transform.position = position;
		AddBox(go, Vector3.zero, size);
		go.AddComponent<InteractiveCloth>();
		AddRenderer<ClothRenderer>(go, Material("Net", Color.white));
		GoalNetCollision goalNetCollision = go.AddComponent<GoalNetCollision>();
		goalNetCollision.isClothActive = true;
		goalNetCollision.colliderNormal = normal;
		return go;
	}

	static GameObject Skillzone(string name, Transform parent, float x, float y, float height)
	{
		// At GOAL_Z - 0.1 the zones lie just in front of the goal line, on the side of smaller z
		// that the keeper faces after its half turn.
		GameObject go = Create(name, parent, new Vector3(x, y, GOAL_Z - 0.1f));
		AddBox(go, Vector3.zero, new Vector3(0.5f, height, 0.02f));
		AddRenderer(go, Material(name, new Color(1f, 0.8f, 0f, 1f)));
		return go;
	}

	#endregion

	#region Goalkeeper

	// The keeper stands on the goal line facing the kicker; its reach is marked by the decider colliders.
	static void BuildGoalKeeper(BallPhysics ballPhysics)
	{
		GameObject keeper = Create("GoalKeeper", null, new Vector3(0f, GROUND_Y, GOAL_Z));
		keeper.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		GoalKeeperBehaviour goalKeeperBehaviour = keeper.AddComponent<GoalKeeperBehaviour>();
		GoalKeeperCollide goalKeeperCollide = keeper.AddComponent<GoalKeeperCollide>();
		keeper.AddComponent<GoalKeeperActivater>();

		// The rig: the original bones (with the colliders), and the bones the animation is applied to directly and mirrored.
		GameObject rig = Create("Rig", keeper.transform);
		PlayMirroredAnimation playMirroredAnimation = rig.AddComponent<PlayMirroredAnimation>();
		// These are three separate hips-spine-head chains under the rig: only the original one
		// gets colliders, and only the other two get renderers. Index 0 of each is its hips.
		Transform[] original = KeeperBones(rig.transform, "_Original", true, false);
		Transform[] direct = KeeperBones(rig.transform, string.Empty, false, true);
		Transform[] mirrored = KeeperBones(rig.transform, "_Mirrored", false, true);
		playMirroredAnimation.originalRootTransform = original[0];
		// All three lists receive their bones in the same order (hips, spine, head), so one index
		// names the same bone in each.
		playMirroredAnimation.originalTransformations.AddRange(original);
		playMirroredAnimation.directTransformations.AddRange(direct);
		playMirroredAnimation.mirrorTransformations.AddRange(mirrored);

		GameObject deciders = Create("AnimationDeciderColliders", keeper.transform);
		// The middle first: the first collider the ray crosses names the zone.
		DeciderCollider(GoalKeeperCollide.MIDDLE_LOW_COLLIDER_NAME, deciders.transform, 0.45f, 1f, 0.9f);
		DeciderCollider(GoalKeeperCollide.MIDDLE_MID_COLLIDER_NAME, deciders.transform, 1.3f, 1f, 0.8f);
		DeciderCollider(GoalKeeperCollide.MIDDLE_TOP_COLLIDER_NAME, deciders.transform, 1.95f, 1f, 0.5f);
		// Each box is centred on x = 0. The low, mid and top bands cover 0 to 0.9, 0.9 to 1.7 and
		// 1.7 to 2.2 with no gap, and each side box, 4 or 4.4 wide, encloses its band's 1 wide
		// middle box. The far one covers 0 to 0.7 at 5.6 wide.
		DeciderCollider(GoalKeeperCollide.LOW_SIDE_COLLIDER_NAME, deciders.transform, 0.45f, 4f, 0.9f);
		DeciderCollider(GoalKeeperCollide.MID_SIDE_COLLIDER_NAME, deciders.transform, 1.3f, 4.4f, 0.8f);
		DeciderCollider(GoalKeeperCollide.HIGH_SIDE_COLLIDER_NAME, deciders.transform, 1.95f, 4f, 0.5f);
		DeciderCollider(GoalKeeperCollide.LOW_FAR_SIDE_COLLIDER_NAME, deciders.transform, 0.35f, 5.6f, 0.7f);

		// The root node is the original hips, the chain that carries the body colliders.
		goalKeeperCollide.rootNode = original[0].gameObject;
		goalKeeperCollide.animationDeciderColliderGroup = deciders;
		goalKeeperBehaviour.goalKeeperCollide = goalKeeperCollide;
		goalKeeperBehaviour.mirroredAnimation = playMirroredAnimation;
		ballPhysics.goalKeeperCollide = goalKeeperCollide;

		// The plane across the goal the placer casts its rays against.
		GameObject placer = Create("GoalKeeperPlacer", null);
		// Centred 2 above the ground with a height of 6, the plane reaches from GROUND_Y - 1 to
		// GROUND_Y + 5 and is 20 wide on the goal line.
		GameObject plane = Create("GoalKeeperPlane", placer.transform, new Vector3(0f, GROUND_Y + 2f, GOAL_Z));
		AddBox(plane, Vector3.zero, new Vector3(20f, 6f, 0.02f));
		placer.AddComponent<GoalKeeperPlacer>().goalKeeperPlane = plane;
	}

	// Hips, spine and head; the original bones hold the body's colliders, the others the visible body.
	static Transform[] KeeperBones(Transform rig, string suffix, bool hasColliders, bool isVisible)
	{
		GameObject hips = Create("Hips" + suffix, rig, new Vector3(0f, 0.95f, 0f));
		GameObject spine = Create("Spine" + suffix, hips.transform, new Vector3(0f, 0.45f, 0f));
		GameObject head = Create("Head" + suffix, spine.transform, new Vector3(0f, 0.45f, 0f));
		if (hasColliders)
		{
			// Read as offsets from each parent, the head sits 0.95 + 0.45 + 0.45 = 1.85 above the
			// rig. The hips box, centred 0.05 below the hips and 1.8 high, spans 0 to 1.8, and the
			// head sphere reaches 2.0.
			AddBox(hips, new Vector3(0f, -0.05f, 0f), new Vector3(0.8f, 1.8f, 0.5f));
			head.AddComponent<SphereCollider>().radius = 0.15f;
		}
		if (isVisible)
		{
			AddRenderer(hips, Material("KeeperShorts", new Color(0f, 0f, 0f, 1f)));
			AddRenderer(spine, Material("KeeperShirt", Color.yellow));
			AddRenderer(head, Material("KeeperHead", Color.white));
		}
		return new Transform[] { hips.transform, spine.transform, head.transform };
	}

	static void DeciderCollider(string name, Transform parent, float height, float width, float zoneHeight)
	{
		GameObject go = Create(name, parent);
		// A bare box with no renderer or component; only its name, taken from GoalKeeperCollide's
		// constants, marks which zone it is.
		AddBox(go, new Vector3(0f, height, 0f), new Vector3(width, zoneHeight, 0.1f));
	}

	#endregion

	#region Stadium

	static void BuildStadium()
	{
		// Advertising boards behind the goal; their up faces the field, the ball bounces back off them.
		GameObject billboards = Create("Billboards", null);
		billboards.AddComponent<BillboardsCollision>();
		for (int i = 0; i < 3; i++)
		{
			// Running i from 0 to 2 puts boards at x = -20, 0 and 20; each is 20 wide, so together
			// they span -30 to 30, 5 behind the goal line.
			GameObject billboard = Create("Billboard" + i, billboards.transform, new Vector3((i - 1) * 20f, GROUND_Y + 0.5f, GOAL_Z + 5f));
			// The -90 degree turn about x lays the 0.2 side along z and stands the 1 side upright,
			// so a board centred 0.5 up runs from GROUND_Y to GROUND_Y + 1.
			billboard.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
			AddBox(billboard, Vector3.zero, new Vector3(20f, 0.2f, 1f));
			AddRenderer(billboard, Material("Billboard" + i, Color.white));
			billboard.AddComponent<AnimatedAds>();
		}

		// The crowd is placed by fixed numbers, not by GROUND_Y or GOAL_Z, so moving the goal
		// leaves it in place.
		GameObject spectators = Create("Spectators", null, new Vector3(0f, -1f, 98f));
		spectators.transform.localScale = new Vector3(110f, 1f, 20f);
		AddRenderer(spectators, Material("Spectators", Color.white));
		spectators.AddComponent<SpectatorsBehaviours>();
	}

	#endregion
}
