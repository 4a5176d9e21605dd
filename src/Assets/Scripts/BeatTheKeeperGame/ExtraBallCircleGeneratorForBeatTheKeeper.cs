/*
 * Places extra-ball circles inside the goal. OnInit lays out twelve fixed spots from the GoalArea
 * corners: four horizontal offsets, each with three spots stacked down from the top edge. Spots
 * 0–5 form LEFT, 6–11 form RIGHT, and all twelve form ALL. GenerateExtaBallCirclesForBeatTheKeeper
 * draws distinct spots from the zone in CircleSelectionZone for the requested normal and gold
 * counts, records them in ResultRandomizationMap as spot to isGold, and instantiates one circle
 * per entry. A map parsed from a string by ParseStringDataToPopulateResultRandomizationMap
 * replaces the random picks for the next generation only, and ResultRandomizationMapString writes
 * that same string format.
 */
using UnityEngine;
using Base;
using System.Collections.Generic;

public class ExtraBallCircleGeneratorForBeatTheKeeper : SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>
{
    public enum ExtraBallCircleSelectionZone
    {
        ALL,
        RIGHT,
        LEFT
    }

    public class ExtraBallCircleInfo
    {
        public int extraBallCount;
    }

    public ExtraBallCircleSelectionZone CircleSelectionZone
    {
        get;
        set;
    }

    /// <summary>
    /// Requested number of normal circles. Generation may lower it, together with the gold count,
    /// so that both fit the zone's spots.
    /// </summary>
    public int CountOfActiveExtraBalls
    {
        get;
        set;
    }

    public int CountOfActiveExtraGoldBalls
    {
        get;
        set;
    }

    const int TARGET_COUNT = 1;
    /// <summary>
    /// Serves as the spacing unit for the spot layout and as the factor applied to the prefab's
    /// scale.
    /// </summary>
    public const float CIRCLE_RADIUS = 0.4f;

    public Material goldenBallMaterial;
    public GameObject extraBallCirclePrefab;

    private List<ExtraBallCollide> generatedExtraBallCircles = new List<ExtraBallCollide>();
    public List<ExtraBallCollide> GeneratedExtraBallCircles
    {
        get { return generatedExtraBallCircles; }
    }

    /// <summary>
    /// Maps a spot index to true for a gold circle and false for a normal one. Each generation
    /// rebuilds it.
    /// </summary>
    private Dictionary<int, bool> resultRandomizationMap;
    public Dictionary<int, bool> ResultRandomizationMap
    {
        get { return resultRandomizationMap; }
        set { resultRandomizationMap = value; }
    }
    
    /// <summary>
    /// Serialises the map as comma-separated key,flag pairs, with flag 1 for gold. For example, {3:
    /// normal, 7: gold} gives "3,0,7,1". The map must have been set first.
    /// </summary>
    public string ResultRandomizationMapString
    {
        get
        {
            string mapString = string.Empty;
            bool first = true;
            foreach (int key in resultRandomizationMap.Keys)
            {
                string isGold = this.resultRandomizationMap[key] ? "1" : "0";
                mapString += first ? key + "," + isGold : "," + key + "," + isGold;
                first = false;
            }

            return mapString;
        }
    }

    /// <summary>
    /// The inverse of ResultRandomizationMapString: "3,0,7,1" yields {3: false, 7: true}. Any flag
    /// other than "1" reads as false, and a repeated key makes Dictionary.Add throw. The result is
    /// kept until the next generation uses it and clears it.
    /// </summary>
    public void ParseStringDataToPopulateResultRandomizationMap ( string data ) {
        randomizationMapFromOnlineData = new Dictionary< int, bool >();

        string[] keyValueStrings = data.Split ( new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries );
        for ( int i = 0; i < keyValueStrings.Length; i += 2 ) {
            int key = int.Parse ( keyValueStrings[i] );
            bool isGold = keyValueStrings[i + 1].Equals ( "1" ) ? true : false;

            randomizationMapFromOnlineData.Add ( key, isGold );
        }
    }

    /// <summary>
    /// Unity destroys the objects at the end of the frame, but the list is emptied at once.
    /// </summary>
    public void RemoveOldExtraBallCircles ()
    {
        foreach (ExtraBallCollide p in generatedExtraBallCircles)
        {
            Destroy(p.gameObject);
        }
        
        generatedExtraBallCircles.Clear();
    }

    protected override void OnInit()
    {
        CircleSelectionZone = ExtraBallCircleSelectionZone.ALL;

        CountOfActiveExtraBalls     = 0;
        CountOfActiveExtraGoldBalls = 0;

        Vector3 diff                = Singleton<GoalArea>.Instance.rightBottom - Singleton<GoalArea>.Instance.leftTop;
        float goalWidth             = Mathf.Abs(diff.x);
        float goalHeight            = Mathf.Abs(diff.y);

        // All spacing below is measured in circle radii of 0.4.
        float gapBetweenOriginalSprites = CIRCLE_RADIUS;

        // calculate predefined positions of extra balls

        int horizontalCountOfExtraBalls = 3;

        // Left edges of the four spot columns, measured from leftTop.x: 0, 0.8, goalWidth − 1.6
        // and goalWidth − 0.8. That puts two columns near each side of the goal.
        Dictionary<int, float> horizontalPairs = new Dictionary<int, float>();
        horizontalPairs.Add ( 0, 0f + ( 0f )  );
        horizontalPairs.Add ( 1, 0f + ( 2f * gapBetweenOriginalSprites )  );
        horizontalPairs.Add ( 2, goalWidth - ( 0f + ( 4f * gapBetweenOriginalSprites ) ) );
        horizontalPairs.Add ( 3, goalWidth - ( 0f + ( 2f * gapBetweenOriginalSprites ) ) );

        int spotIndex = 0;

        foreach ( int key in horizontalPairs.Keys ) {
            float x = horizontalPairs[key];

            for ( int j = 0; j < horizontalCountOfExtraBalls; j++ ) {
                // Adds one radius, so the spot centres sit at 0.4, 1.2, goalWidth − 1.2 and
                // goalWidth − 0.4.
                float ballX = x +  ( gapBetweenOriginalSprites );
                // Rows are 0.8 apart, starting 19% of the goal height down. For a height of 2.4,
                // the rows sit at 0.456, 1.256 and 2.056 below leftTop.y.
                float ballY = ( ( 2f * gapBetweenOriginalSprites ) + ( goalHeight * 0f ) ) * j + ( goalHeight * 0.19f );
                float ballZ = gapBetweenOriginalSprites * 0.1f;

                Vector3 pos = new Vector3 (
                    Singleton<GoalArea>.Instance.leftTop.x + ballX,
                    Singleton<GoalArea>.Instance.leftTop.y - ballY,
                    Singleton<GoalArea>.Instance.leftTop.z + ballZ
                    );

                // The first two offsets yield spots 0–5, so those form LEFT and spots 6–11 form
                // RIGHT. Every spot also goes into ALL with the same index.
                if ( spotIndex <= 5 ) {
                    leftExtraBallCirclePredefinedSpots.Add ( spotIndex, pos );
                }
                else {
                    rightExtraBallCirclePredefinedSpots.Add ( spotIndex, pos );
                }

                allExtraBallCirclePredefinedSpots.Add ( spotIndex++, pos );
            }
        }

        ballCircleSelectionZoneMap.Add ( ExtraBallCircleSelectionZone.ALL, allExtraBallCirclePredefinedSpots );
        ballCircleSelectionZoneMap.Add ( ExtraBallCircleSelectionZone.RIGHT, rightExtraBallCirclePredefinedSpots );
        ballCircleSelectionZoneMap.Add ( ExtraBallCircleSelectionZone.LEFT, leftExtraBallCirclePredefinedSpots );
    }

    /// <summary>
    /// OnInit fills these maps. Field initialisers run before it, so the maps already exist when
    /// OnInit adds to them.
    /// </summary>
    private Dictionary< int, Vector3 > allExtraBallCirclePredefinedSpots = new Dictionary< int, Vector3 >();
    private Dictionary< int, Vector3 > rightExtraBallCirclePredefinedSpots = new Dictionary< int, Vector3 >();
    private Dictionary< int, Vector3 > leftExtraBallCirclePredefinedSpots = new Dictionary< int, Vector3 >();
    
    private Dictionary<ExtraBallCircleSelectionZone, Dictionary< int, Vector3 >> ballCircleSelectionZoneMap = new Dictionary<ExtraBallCircleSelectionZone, Dictionary<int, Vector3>>();

    /// <summary>
    /// Does not remove earlier circles. Call RemoveOldExtraBallCircles first, or the old ones stay
    /// in the scene and in GeneratedExtraBallCircles.
    /// </summary>
    public void GenerateExtaBallCirclesForBeatTheKeeper()
    {
        Dictionary< int, Vector3 > pool = ballCircleSelectionZoneMap[CircleSelectionZone];
        List< int > poolKeys = new List< int >();

        resultRandomizationMap = new Dictionary<int, bool>();
        
        foreach (int key in pool.Keys) {
            poolKeys.Add(key);
        }

        // Counts the zone spots left after the requested circles. A negative value means more
        // circles were requested than the zone has.
        int normalBallCount = pool.Count - (CountOfActiveExtraBalls + CountOfActiveExtraGoldBalls);
        if (normalBallCount < 0) {
            // The excess is taken off both counts, with the odd one coming off the normal count,
            // and the changed counts are written back to the properties. Example: 6 spots with 5
            // normal and 4 gold gives an excess of 3, so normal drops by 2 and gold by 1, leaving
            // 3 and 3.
            normalBallCount = Mathf.Abs(normalBallCount);

            int halfBallCount = normalBallCount / 2;

            if (Mathf.Abs(normalBallCount) % 2 == 0) {
                    CountOfActiveExtraBalls -= halfBallCount;
                    CountOfActiveExtraGoldBalls -= halfBallCount;
            }
            else {
                    CountOfActiveExtraBalls -= ( halfBallCount + 1 );
                    CountOfActiveExtraGoldBalls -= halfBallCount;
            }

            // If one count went below zero, its deficit is taken from the other. Example: 6 spots
            // with 0 normal and 8 gold gives an excess of 2, so the counts become −1 and 7, then 0
            // and 6.
            if (CountOfActiveExtraBalls < 0) {
                    CountOfActiveExtraGoldBalls += CountOfActiveExtraBalls;
                    CountOfActiveExtraBalls = 0;
            }
            else if (CountOfActiveExtraGoldBalls < 0) {
                    CountOfActiveExtraBalls += CountOfActiveExtraGoldBalls;
                    CountOfActiveExtraGoldBalls = 0;
            }
        }

        for (int i = 0; i < CountOfActiveExtraBalls; i++) {
            Random.seed = ( int ) System.DateTime.Now.Ticks;
            // The 0.999 factor keeps the index below Count even when Random.value is 1. Each
            // chosen key is removed, so no spot is picked twice.
            int rand    = ( int ) ( poolKeys.Count * ( Random.value * 0.999f ) );
            int key     = poolKeys.GetRange(rand, 1).ToArray()[0];

            resultRandomizationMap.Add(key, false);

            poolKeys.RemoveAt(rand);
        }
        
        // Gold picks come from the spots left after the normal picks.
        for (int i = 0; i < CountOfActiveExtraGoldBalls; i++)
        {
            Random.seed = (int)System.DateTime.Now.Ticks;
            int rand = (int)(poolKeys.Count * (Random.value * 0.999f));
            int key  = poolKeys.GetRange(rand, 1).ToArray()[0];

            resultRandomizationMap.Add(key, true);

            poolKeys.RemoveAt(rand);
        }

        float gapBetweenOriginalSprites = CIRCLE_RADIUS;
        
        // Needs a scene object named ExtraBallCircles to act as the parent.
        GameObject parentObj = GameObject.Find("ExtraBallCircles");

        if (this.randomizationMapFromOnlineData != null) {
            Debug.LogWarning("this.randomizationMapFromOnlineData");
            // A parsed map replaces the random picks entirely. Its keys must exist in the current
            // zone's pool, since pool[key] is read below.
            this.resultRandomizationMap = new Dictionary<int,bool>( this.randomizationMapFromOnlineData );
        }

        foreach (int key in resultRandomizationMap.Keys) {
            bool isGold = this.resultRandomizationMap[key];

            Vector3 pos = pool[key];
            
            GameObject extraBallCircle = Instantiate(this.extraBallCirclePrefab) as GameObject;
            extraBallCircle.name = "ExtraLifeCircle" + key;
            extraBallCircle.transform.parent = parentObj.transform;
            extraBallCircle.transform.position = pos;
            // Multiplies the prefab's own scale by the circle radius, 0.4.
            extraBallCircle.transform.localScale = extraBallCircle.transform.localScale * gapBetweenOriginalSprites;

            extraBallCircle.renderer.material = isGold ? this.goldenBallMaterial : extraBallCircle.renderer.material;
            
            ExtraBallCollide collider = extraBallCircle.GetComponent<ExtraBallCollide>();
            // Gold circles are worth two extra lives and normal ones one.
            collider.ExtraLifeCount = isGold ? 2 : 1;
            generatedExtraBallCircles.Add(collider);
        }

        // The parsed map applies to one generation only.
        this.randomizationMapFromOnlineData = null;
    }

    private Dictionary<int, bool> randomizationMapFromOnlineData;

    public void SetExtraBallCirclePopupZoneDueToKeeperPosition()
    {
        // Goal width, used to express the keeper's offset as a fraction of it.
        float distance = Mathf.Abs ( Singleton<GoalArea>.Instance.rightBottom.x - Singleton<GoalArea>.Instance.leftBottom.x );
        // Keeper's x relative to the goal position's x. Divided by the width, an offset of 1.0 in
        // a goal 7.32 wide gives about 0.137.
        float keeperDivPosition = SingletonBehaviour<GoalKeeperBehaviour>.Instance.transform.position.x - SingletonBehaviour<BallKickGroupPoint>.Instance.GoalPosition.x;
        keeperDivPosition /= distance;

        // Within a tenth of the width either side, all spots are allowed. Otherwise a positive
        // offset selects LEFT and a negative one selects RIGHT.
        if ( Mathf.Abs ( keeperDivPosition ) < 0.1f ) {
            SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>.Instance.CircleSelectionZone = ExtraBallCircleSelectionZone.ALL;
        }
        else if ( keeperDivPosition > 0 ) {
            SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>.Instance.CircleSelectionZone = ExtraBallCircleSelectionZone.LEFT;
        }
        else {
            SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>.Instance.CircleSelectionZone = ExtraBallCircleSelectionZone.RIGHT;
        }
    }
}
