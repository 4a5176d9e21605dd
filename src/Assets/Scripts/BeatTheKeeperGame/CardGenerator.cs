/*
 * Builds the memory-card grid in the goal. At init it does two things for 3, 4 and 5 columns by
 * two rows: it precomputes a position and scale for every spot inside the GoalArea rectangle, and
 * it builds a pool holding each front material twice with the matching back material.
 * GenerateCards destroys any previous cards, copies the pool for the current ColumnCount and draws
 * one random card per spot without replacement. It instantiates the prefab at each spot and keeps
 * the PlaneCollide components in GeneratedCards. OnInit must run before GenerateCards, and
 * ColumnCount must be 3, 4 or 5 because every lookup is keyed by it.
 */
using Base;
using UnityEngine;
using System.Collections.Generic;

public class CardGenerator : SingletonBehaviour<CardGenerator> {

    /// <summary>
    /// Multiplies every card scale. With the factor at the scale step of PrepareCardPositions, this
    /// gives 1.205 for three columns and 1.205 × 3/4 = 0.90375 for four.
    /// </summary>
    private const float CARD_SCALE_DUE_TO_WIDTH = 1.205f;
    private const float CARD__BASE_COLUMN_COUNT = 3f;

    /// <summary>
    /// Per column count, this is the third scale component before the width factors.
    /// PrepareCardPositions adds 0.0025 to it.
    /// </summary>
    private const float NORMALIZED_HEIGHT_3x2 = 0.495f;
    private const float NORMALIZED_HEIGHT_4x2 = 0.661f;
    private const float NORMALIZED_HEIGHT_5x2 = 0.8265f;

    private const int CARD_COLUMN_COUNT_3x2 = 3;
    private const int CARD_COLUMN_COUNT_4x2 = 4;
    private const int CARD_COLUMN_COUNT_5x2 = 5;
    private const int CARD_ROW_COUNT        = 2;

    public GameObject cardPrefab;

    public Material cardBackMaterial_3x2;
    public Material cardBackMaterial_4x2;
    public Material cardBackMaterial_5x2;

    public Material[] cardMaterialForThreeCards;
    public Material[] cardMaterialForFourCards;
    public Material[] cardMaterialForFiveCards;

    public int ColumnCount
    {
        get;
        set;
    }

    /// <summary>
    /// Components of the cards now in the scene; only RemoveOldCards empties this list.
    /// </summary>
    private List<PlaneCollide> generatedCards = new List<PlaneCollide>();
    public List<PlaneCollide> GeneratedCards
    {
        get { return generatedCards; }
    }

    /// <summary>
    /// One grid slot: its column and row, plus the world position and scale a card gets there.
    /// </summary>
    public class CardPredefinedPositionAndScale
    {
        public int column;
        public int row;
        public Vector3 position;
        public Vector3 scale;
    }

    /// <summary>
    /// A pool entry holds the front material and the back material shared by that column count. It
    /// also holds typeIndex, the material's index in its array, which is what the two cards of a
    /// pair have in common.
    /// </summary>
    public class Card
    {
        public int typeIndex;
        public Material material;
        public Material backMaterial;
    }

    private Dictionary<int, float>          widthHeightRatioMap = new Dictionary<int, float>();
    private Dictionary<int, Dictionary< int, CardPredefinedPositionAndScale > > predefinedCardSpots = new Dictionary<int, Dictionary<int, CardPredefinedPositionAndScale>>();
    /// <summary>
    /// Maps a column count to a card list in which each Card object appears twice in a row, one
    /// entry per card of a pair.
    /// </summary>
    private Dictionary<int, List<Card>>     wholeCardPool = new Dictionary<int, List<Card>>();

    public const float ORIGINAL_CIRCLE_RADIUS = 1f;

    protected override void OnInit()
    {
        // Filled first because PrepareCardPositions, called at the end of OnInit, reads this map.
        widthHeightRatioMap.Add(3, NORMALIZED_HEIGHT_3x2);
        widthHeightRatioMap.Add(4, NORMALIZED_HEIGHT_4x2);
        widthHeightRatioMap.Add(5, NORMALIZED_HEIGHT_5x2);

        Dictionary<int, Material[]> cardMaterialMap = new Dictionary<int, Material[]>();
        cardMaterialMap.Add(3, cardMaterialForThreeCards);
        cardMaterialMap.Add(4, cardMaterialForFourCards);
        cardMaterialMap.Add(5, cardMaterialForFiveCards);

        Dictionary<int, Material>   cardBackMaterialMap = new Dictionary<int, Material>();
        cardBackMaterialMap.Add(3, cardBackMaterial_3x2);
        cardBackMaterialMap.Add(4, cardBackMaterial_4x2);
        cardBackMaterialMap.Add(5, cardBackMaterial_5x2);

        foreach (int key in cardMaterialMap.Keys)
        {
            Material[] materials = cardMaterialMap[key];
            List<Card> list = new List<Card>();

            int typeIndex = 0;
            foreach (Material material in materials)
            {
                Card newCard = new Card();
                newCard.material = material;
                newCard.backMaterial = cardBackMaterialMap[key];
                // Both list entries below are the same object, so both cards of a pair share this
                // typeIndex.
                newCard.typeIndex = typeIndex++;

                list.Add(newCard);
                list.Add(newCard);
            }

            wholeCardPool.Add(key, list);
        }
        
        // Reads the GoalArea corners, so the GoalArea singleton must be available by now.
        predefinedCardSpots.Add(3, PrepareCardPositions(3));
        predefinedCardSpots.Add(4, PrepareCardPositions(4));
        predefinedCardSpots.Add(5, PrepareCardPositions(5));

        // The grid starts with three columns.
        ColumnCount = 3;
    }

    /// <summary>
    /// Returns spots keyed by colIndex * 2 + rowIndex, so column 1 row 0 has key 2 in any grid. The
    /// same number is later stored in PlaneCollide.Index.
    /// </summary>
    public Dictionary<int, CardPredefinedPositionAndScale> PrepareCardPositions(int cardColumnCount)
    {
        Dictionary<int, CardPredefinedPositionAndScale>
            positionMap = new Dictionary<int, CardPredefinedPositionAndScale>();

        Vector3 diff = Singleton<GoalArea>.Instance.rightBottom - Singleton<GoalArea>.Instance.leftTop;
        float goalWidth = Mathf.Abs(diff.x);
        float goalHeight = Mathf.Abs(diff.y);

        for (int colIndex = 0; colIndex < cardColumnCount; colIndex++)
        {
            for (int rowIndex = 0; rowIndex < CARD_ROW_COUNT; rowIndex++)
            {
                // Finds the centre of the column. For a goal 6 wide with 3 columns, column 1 gives
                // 1 + 2 = 3 to the right of leftTop.x.
                float cardX = goalWidth / cardColumnCount * 0.5f +
                        goalWidth / cardColumnCount * 1f * colIndex +
                        Singleton<GoalArea>.Instance.leftTop.x;
                // Finds the centre of the lower half (row 0) or upper half (row 1), measured up
                // from leftBottom.y. A height of 2 gives 0.5 and 1.5.
                float cardY = goalHeight / 2f * 0.5f +
                    goalHeight / 2f * 1f * rowIndex +
                    Singleton<GoalArea>.Instance.leftBottom.y;
                // Placed 0.3 beyond the goal plane's z.
                Vector3 cardPosition = new Vector3(
                    cardX,
                    cardY,
                    Singleton<GoalArea>.Instance.leftTop.z + 0.3f
                );
                
                Vector3 cardScale = new Vector3(
                    1f,
                    1f, 
                    widthHeightRatioMap[cardColumnCount] + 0.0025f
                );

                CardPredefinedPositionAndScale cardSpot = new CardPredefinedPositionAndScale();
                cardSpot.position = cardPosition;
                // Fewer columns give bigger cards. For 3 columns the scale is (1.205, 1.205,
                // 0.4975 × 1.205 ≈ 0.5995).
                cardSpot.scale = cardScale * CARD_SCALE_DUE_TO_WIDTH * (CARD__BASE_COLUMN_COUNT / cardColumnCount);
                cardSpot.column = colIndex;
                cardSpot.row = rowIndex;

                positionMap.Add(colIndex * 2 + rowIndex, cardSpot);
            }           
        }

        return positionMap;
    }

    public void RemoveOldCards()
    {
        foreach (PlaneCollide p in generatedCards)
        {
            // Unity's Destroy takes effect at the end of the frame. The list is cleared right away
            // so the next generation starts from an empty list.
            Destroy(p.gameObject);
        }

        generatedCards.Clear();
    }

    public void GenerateCards ()
    {
        // Replaces any existing grid rather than adding to it.
        if (generatedCards.Count > 0) {
            RemoveOldCards();
        }

        Dictionary<int, CardPredefinedPositionAndScale> predefinedSpotMap = predefinedCardSpots[ColumnCount];
        // Works on a copy, so removing drawn cards leaves the master pool whole for the next
        // round.
        List<Card> cardPool = new List<Card>(wholeCardPool[ColumnCount]);

        // Needs a scene object named Cards to act as the parent.
        GameObject parentObj = GameObject.Find("Cards");

        foreach (CardPredefinedPositionAndScale cardSpot in predefinedSpotMap.Values)
        {
            // randomly select 
            Random.seed = (int) System.DateTime.Now.Ticks + cardPool.Count;
            // Random.value can be exactly 1, so the 0.999 factor keeps the index below Count. With
            // 6 cards, 6 × 0.999 = 5.994 truncates to 5.
            int randIndex = ( int )( cardPool.Count * ( Random.value * 0.999f ) );
            Card cardTobePicked = cardPool.GetRange ( randIndex, 1 ).ToArray()[0];

            // Draws without replacement, so each pool entry lands on one spot.
            cardPool.RemoveAt ( randIndex );

            // generate
            GameObject newCard = Instantiate ( this.cardPrefab ) as GameObject;
            newCard.name = "Card_" + cardSpot.column + "_" + cardSpot.row;
            newCard.transform.parent = parentObj.transform;
            newCard.transform.position = cardSpot.position;
            newCard.transform.localScale = cardSpot.scale;

            PlaneCollide planeCollide = newCard.GetComponent<PlaneCollide>();
            planeCollide.TypeIndex          = cardTobePicked.typeIndex;
            // The card first shows its back material. The front material is handed over as
            // BackFaceMaterial.
            planeCollide.renderer.material  = cardTobePicked.backMaterial;
            planeCollide.BackFaceMaterial   = cardTobePicked.material;
            // Same value as the spot's key from PrepareCardPositions.
            planeCollide.Index              = cardSpot.column * 2 + cardSpot.row;
            
            generatedCards.Add ( planeCollide );
        }
    }
}
