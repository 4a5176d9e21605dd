/*
 * Makes one object per generator under a shared Generators object, gives each generator the
 * template objects it spawns and the materials and textures it picks from, and builds those
 * templates. BuildGenerators calls each Build...Prefab before storing its result. Each of those
 * sets up the object, adds its collide component with its hit curves, and ends with
 * Engine.MakePrefab. CardMaterials fills the card generator's three material arrays, one per grid
 * width.
 */
using UnityEngine;

public static partial class SceneBuilder
{
	#region Generators

	static void BuildGenerators()
	{
		// Each of the five generators gets its own child object of this one, so no two share an
		// object.
		GameObject generators = Create("Generators", null);

		DefenseGenerator defenseGenerator = Create("DefenseGenerator", generators.transform).AddComponent<DefenseGenerator>();
		defenseGenerator.defensePrefab = BuildDefensePrefab();

		TargetGenerator targetGenerator = Create("TargetGenerator", generators.transform).AddComponent<TargetGenerator>();
		targetGenerator.targetPrefab = BuildTargetPrefab();
		// Four materials (red, yellow and green for the three sizes, plus a white one) and four
		// achievement textures, all 320 x 120. That is the size BuildGui gives InGamePanels' three
		// size achievements too.
		targetGenerator.largeTargetMaterial = Material("LargeTarget", Color.red);
		targetGenerator.mediumTargetMaterial = Material("MediumTarget", Color.yellow);
		targetGenerator.smallTargetMaterial = Material("SmallTarget", Color.green);
		targetGenerator.targetMaterial = Material("Target", Color.white);
		targetGenerator.largeTargetAchievement = Texture("LargeTargetAchievement", 320, 120);
		targetGenerator.mediumTargetAchievement = Texture("MediumTargetAchievement", 320, 120);
		targetGenerator.smallTargetAchievement = Texture("SmallTargetAchievement", 320, 120);
		targetGenerator.targetAchievement = Texture("TargetAchievement", 320, 120);

		BonusCircleGenerator bonusCircleGenerator = Create("BonusCircleGenerator", generators.transform).AddComponent<BonusCircleGenerator>();
		bonusCircleGenerator.bonusCirclePrefab = BuildBonusCirclePrefab();

		ExtraBallCircleGeneratorForBeatTheKeeper extraBallCircleGenerator = Create("ExtraBallCircleGenerator", generators.transform).AddComponent<ExtraBallCircleGeneratorForBeatTheKeeper>();
		extraBallCircleGenerator.extraBallCirclePrefab = BuildExtraBallCirclePrefab();
		extraBallCircleGenerator.goldenBallMaterial = Material("GoldenBallCircle", new Color(1f, 0.84f, 0f, 1f));

		CardGenerator cardGenerator = Create("CardGenerator", generators.transform).AddComponent<CardGenerator>();
		cardGenerator.cardPrefab = BuildCardPrefab();
		// The three card backs share one grey; only their names tell the 3, 4 and 5 column layouts
		// apart.
		cardGenerator.cardBackMaterial_3x2 = Material("CardBack3x2", new Color(0.5f, 0.5f, 0.5f, 1f));
		cardGenerator.cardBackMaterial_4x2 = Material("CardBack4x2", new Color(0.5f, 0.5f, 0.5f, 1f));
		cardGenerator.cardBackMaterial_5x2 = Material("CardBack5x2", new Color(0.5f, 0.5f, 0.5f, 1f));
		cardGenerator.cardMaterialForThreeCards = CardMaterials(3);
		cardGenerator.cardMaterialForFourCards = CardMaterials(4);
		cardGenerator.cardMaterialForFiveCards = CardMaterials(5);
	}

	// One picture for each pair of cards.
	static Material[] CardMaterials(int columnCount)
	{
		// For columnCount 4 the loop makes Card4x2_0 to Card4x2_3, all white, one per column of a
		// two-row grid. A count of 0 gives an empty array, and a negative count throws when the
		// array is allocated.
		Material[] materials = new Material[columnCount];
		for (int i = 0; i < columnCount; i++)
		{
			materials[i] = Material("Card" + columnCount + "x2_" + i, Color.white);
		}
		return materials;
	}

	#endregion

	#region Prefabs

	// A defender of the wall, standing on the ground, facing along its right (the generator turns it to face the kicker); shoulder to shoulder with its neighbours.
	static GameObject BuildDefensePrefab()
	{
		GameObject go = Create("Defense", null);
		go.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
		// The box is raised by half its 1.8 height, so it runs from the object's origin up to 1.8;
		// it is 0.8 along local x and 0.3 along local z.
		AddBox(go, new Vector3(0f, 0.9f, 0f), new Vector3(0.8f, 1.8f, 0.3f));
		AddRenderer(go, Material("Defense", Color.red));
		go.AddComponent<Animation>();
		PlayDefenseAnimations playDefenseAnimations = go.AddComponent<PlayDefenseAnimations>();
		// The Animation component is added before this list; the three jump clips are made with
		// 1.3 and the four wall clips with 1.5.
		playDefenseAnimations.animationToAdd = new System.Collections.Generic.List<AnimationClip> {
			Clip(PlayDefenseAnimations.DW_JUMP, 1.3f),
			Clip(PlayDefenseAnimations.DW_JUMP_ROTATE_LEFT, 1.3f),
			Clip(PlayDefenseAnimations.DW_JUMP_ROTATE_RIGHT, 1.3f),
			Clip(PlayDefenseAnimations.WALL_1, 1.5f),
			Clip(PlayDefenseAnimations.WALL_2, 1.5f),
			Clip(PlayDefenseAnimations.WALL_3, 1.5f),
			Clip(PlayDefenseAnimations.WALL_4, 1.5f)
		};
		go.AddComponent<DefenseCollide>();
		// Engine.MakePrefab comes last here and in every builder below, once each component and
		// field is set.
		Engine.MakePrefab(go);
		return go;
	}

	// A circle of radius 1 facing the kicker (its right points at the kicker), in a thin box collider.
	static GameObject BuildTargetPrefab()
	{
		GameObject go = Create("Target", null);
		go.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
		// The box is 0.02 thin along local x and 2 by 2 across, so a circle of radius 1 fills it.
		// The 90 degree turn about y lays that thin side along world z, the axis the goal's areas
		// are thin on.
		AddBox(go, Vector3.zero, new Vector3(0.02f, 2f, 2f));
		AddRenderer(go, Material("Target", Color.white));
		TargetCollide targetCollide = go.AddComponent<TargetCollide>();
		// Read as time and value pairs, both curves go from 1 at 0 to 0.6 at 1 and differ only at
		// 0.3: 1.3 for a normal hit, 1.6 for a bullseye. The extra-ball circle below uses the same
		// two.
		targetCollide.normalHitAnimationCurve = Curve(0f, 1f, 0.3f, 1.3f, 1f, 0.6f);
		targetCollide.bullseyeHitAnimationCurve = Curve(0f, 1f, 0.3f, 1.6f, 1f, 0.6f);
		Engine.MakePrefab(go);
		return go;
	}

	// A circle of radius 1 with its "2X" header; the generator turns it to face the kicker.
	static GameObject BuildBonusCirclePrefab()
	{
		GameObject go = Create("BonusCircle", null);
		AddBox(go, Vector3.zero, new Vector3(0.02f, 2f, 2f));
		AddRenderer(go, Material("BonusCircle", new Color(0f, 0.6f, 1f, 1f)));
		// The 2 high box puts the circle's top 1 above the centre, so a header at 1.3 sits clear
		// of it.
		GameObject header2X = Create("Header2X", go.transform, new Vector3(0f, 1.3f, 0f));
		header2X.transform.localScale = new Vector3(1f, 0.4f, 0.8f);
		AddRenderer(header2X, Material("Header2X", Color.white));
		BonusCollide bonusCollide = go.AddComponent<BonusCollide>();
		bonusCollide.animationCurve = Curve(0f, 1f, 1f, 1.5f);
		bonusCollide.header2X = header2X;
		Engine.MakePrefab(go);
		return go;
	}

	// Like the target: a circle of radius 1 facing the kicker.
	static GameObject BuildExtraBallCirclePrefab()
	{
		GameObject go = Create("ExtraBallCircle", null);
		go.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
		AddBox(go, Vector3.zero, new Vector3(0.02f, 2f, 2f));
		AddRenderer(go, Material("ExtraBallCircle", Color.white));
		ExtraBallCollide extraBallCollide = go.AddComponent<ExtraBallCollide>();
		extraBallCollide.normalHitAnimationCurve = Curve(0f, 1f, 0.3f, 1.3f, 1f, 0.6f);
		extraBallCollide.bullseyeHitAnimationCurve = Curve(0f, 1f, 0.3f, 1.6f, 1f, 0.6f);
		Engine.MakePrefab(go);
		return go;
	}

	// A card 2 wide (local y) and 2 high (local z, scaled down by the generator) facing the kicker, its picture on the back face.
	static GameObject BuildCardPrefab()
	{
		GameObject go = Create("Card", null);
		go.transform.localRotation = Quaternion.Euler(90f, 90f, 0f);
		AddBox(go, Vector3.zero, new Vector3(0.02f, 2f, 2f));
		AddRenderer(go, Material("CardFront", new Color(0.5f, 0.5f, 0.5f, 1f)));
		GameObject backFace = Create("BackFace", go.transform);
		// Turned half round about y, the back face looks the opposite way from the card's front.
		backFace.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		AddRenderer(backFace, Material("CardBackFace", Color.white));
		PlaneCollide planeCollide = go.AddComponent<PlaneCollide>();
		planeCollide.backFaceGO = backFace;
		// Unlike the target's, these curves end at 0 rather than 0.6; the turn curve is a straight
		// ramp from 0 to 1.
		planeCollide.normalHitAnimationCurve = Curve(0f, 1f, 0.3f, 1.2f, 1f, 0f);
		planeCollide.bullseyeHitAnimationCurve = Curve(0f, 1f, 0.3f, 1.5f, 1f, 0f);
		planeCollide.turnAnimationCurve = Curve(0f, 0f, 1f, 1f);
		Engine.MakePrefab(go);
		return go;
	}

	#endregion
}
