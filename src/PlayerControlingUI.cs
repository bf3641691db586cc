/*
 * Drives the player's economy panel: each frame Update copies the chosen side's figures from the
 * static GameLogic state into the labels, and the public Buy methods spend that same state when
 * they are called. GameLogic.SideChosen picks the branch. Values 1, 2 and 3 select the _A, _H and
 * _O fields and slots 0, 1 and 2 of CargoRaceBased. The house, mine and research prices shown by
 * Update use the same expressions that the Buy methods check and deduct, so a formula changed in
 * one place must be changed in the other or the labels will disagree with what is charged. Any
 * other SideChosen value leaves every label as it was and turns every purchase into a no-op apart
 * from its log line.
 */
using UnityEngine;
using TMPro;

public class PlayerControlingUI : MonoBehaviour
{
    ///<summary>
    /// Resource controls
    ///</summary>
    public TextMeshProUGUI ShipCost1;
    /// <summary>
    /// The ship and cargo labels come in pairs, and each pair always receives identical text. Only
    /// the icon colours on Ship1/Ship2 and Cargo1/Cargo2 differ between sides.
    /// </summary>
    public TextMeshProUGUI ShipCost2;
    public TextMeshProUGUI CargoCost1;
    public TextMeshProUGUI CargoCost2;
    public TextMeshProUGUI ShipCost1PerS;
    public TextMeshProUGUI CargoCost1PerS;
    public TextMeshProUGUI HouseCost;
    public TextMeshProUGUI MinerCost;
    public TextMeshProUGUI Research1;
    public TextMeshProUGUI Research2;
    public TextMeshProUGUI Research3;
    public TextMeshProUGUI Research4;
    public TextMeshProUGUI ResPoints;

    /// <summary>
    /// Each of these must carry a UnityEngine.UI.Image, because Update calls GetComponent on it
    /// every frame and sets its color.
    /// </summary>
    public Transform Ship1;
    public Transform Ship2;
    public Transform Cargo1;
    public Transform Cargo2;

    /// <summary>
    /// Set in the Inspector. Update rotates these three across the sides, so each side sees its own
    /// pair on the ship and cargo icons.
    /// </summary>
    public Color RED;
    public Color BLUE;
    public Color YELLOW;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Update resource values
        if (GameLogic.SideChosen == 1) 
        {
            // Update research
            ResPoints.text = string.Empty + GameLogic.Research_A;

            // Update rebuilds every label from GameLogic each frame and caches nothing, so a
            // purchase appears on the next frame. The ship price is the base value times tech
            // levels 0 and 1 multiplied together. With a base of 100 and levels 2 and 3, the label
            // reads 600.
            ShipCost1.text =string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_A[0]*GameLogic.TechRes_A[1]);
            ShipCost2.text = string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_A[0]*GameLogic.TechRes_A[1]);
            // This factors to (BasicShipValue + BaseCargo + CargoRaceBased[0]) times tech level 3.
            // Slot 0 of CargoRaceBased belongs to side 1.
            CargoCost1.text = string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_A[3] + (GameLogic.BaseCargo+GameLogic.CargoRaceBased[0])*GameLogic.TechRes_A[3]);
            CargoCost2.text = string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_A[3] + (GameLogic.BaseCargo+GameLogic.CargoRaceBased[0])*GameLogic.TechRes_A[3]);
            // The rates grow linearly with the summed levels: levels 1 and 1 give 800, and levels
            // 4 and 4 give 3200. The "/2s" suffix is label text only, and nothing here runs on a
            // two-second interval.
            ShipCost1PerS.text = string.Empty + ((GameLogic.TechRes_A[0] + GameLogic.TechRes_A[1]) * 400) + "/2s";
            CargoCost1PerS.text = string.Empty + ((GameLogic.TechRes_A[2] + GameLogic.TechRes_A[3]) * 500) + "/2s";
            // Mathf.Pow returns a float, so the int cast truncates any fraction. With a base of 2
            // and 3 houses owned, the label reads 8, and each purchase doubles it. BuyHouse
            // charges this same expression.
            HouseCost.text = string.Empty + ((int)Mathf.Pow(GameLogic.BasicHouseValue,GameLogic.Popul_HOUSE_A));
            MinerCost.text = string.Empty + ((int)Mathf.Pow(GameLogic.BasicMineValue,GameLogic.Resou_MINE_A));

            //stuff for camera
            Ship1.GetComponent<UnityEngine.UI.Image>().color = RED;
            // Side 1 paints the first icons RED and the second ones BLUE. Sides 2 and 3 shift the
            // same three colours, so each colour appears on exactly two sides.
            Ship2.GetComponent<UnityEngine.UI.Image>().color = BLUE;
            Cargo1.GetComponent<UnityEngine.UI.Image>().color = RED;
            Cargo2.GetComponent<UnityEngine.UI.Image>().color = BLUE;

            
            // Tech levels start at 1, so level n reads TechResCOST[n-1]. Level 4, one past the
            // table's end, is the last: it has no price, and its label stays blank.
            Research1.text = GameLogic.TechRes_A[0] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_A[0]-1]) : string.Empty;
            Research2.text = GameLogic.TechRes_A[1] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_A[1]-1]) : string.Empty;
            Research3.text = GameLogic.TechRes_A[2] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_A[2]-1]) : string.Empty;
            Research4.text = GameLogic.TechRes_A[3] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_A[3]-1]) : string.Empty;
        }
        // This mirrors side 1, reading the _H fields and CargoRaceBased slot 1, with the YELLOW
        // and RED pair.
        if (GameLogic.SideChosen == 2) 
        {
            // Update research
            ResPoints.text = string.Empty + GameLogic.Research_H;

            ShipCost1.text =string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_H[0]*GameLogic.TechRes_H[1]);
            ShipCost2.text = string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_H[0]*GameLogic.TechRes_H[1]);
            CargoCost1.text = string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_H[3] + (GameLogic.BaseCargo+GameLogic.CargoRaceBased[1])*GameLogic.TechRes_H[3]);
            CargoCost2.text = string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_H[3] + (GameLogic.BaseCargo+GameLogic.CargoRaceBased[1])*GameLogic.TechRes_H[3]);
            ShipCost1PerS.text = string.Empty + ((GameLogic.TechRes_H[0] + GameLogic.TechRes_H[1]) * 400) + "/2s";
            CargoCost1PerS.text = string.Empty + ((GameLogic.TechRes_H[2] + GameLogic.TechRes_H[3]) * 500) + "/2s";
            HouseCost.text = string.Empty + ((int)Mathf.Pow(GameLogic.BasicHouseValue,GameLogic.Popul_HOUSE_H));
            MinerCost.text = string.Empty + ((int)Mathf.Pow(GameLogic.BasicMineValue,GameLogic.Resou_MINE_H));

            //stuff for camera
            Ship1.GetComponent<UnityEngine.UI.Image>().color = YELLOW;
            Ship2.GetComponent<UnityEngine.UI.Image>().color = RED;
            Cargo1.GetComponent<UnityEngine.UI.Image>().color = YELLOW;
            Cargo2.GetComponent<UnityEngine.UI.Image>().color = RED;

            
            // The != 4 test must stay first. Because && short-circuits, a maxed level never
            // reaches the TechResCOST index.
            Research1.text = GameLogic.TechRes_H[0] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_H[0]-1]) : string.Empty;
            Research2.text = GameLogic.TechRes_H[1] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_H[1]-1]) : string.Empty;
            Research3.text = GameLogic.TechRes_H[2] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_H[2]-1]) : string.Empty;
            Research4.text = GameLogic.TechRes_H[3] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_H[3]-1]) : string.Empty;
            
        }
        // Side 3 reads the _O fields, CargoRaceBased slot 2 and the BLUE and YELLOW pair.
        if (GameLogic.SideChosen == 3) 
        {
            // Update research
            ResPoints.text = string.Empty + GameLogic.Research_O;

            ShipCost1.text =string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_O[0]*GameLogic.TechRes_O[1]);
            ShipCost2.text = string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_O[0]*GameLogic.TechRes_O[1]);
            CargoCost1.text = string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_O[3] + (GameLogic.BaseCargo+GameLogic.CargoRaceBased[2])*GameLogic.TechRes_O[3]);
            CargoCost2.text = string.Empty + (GameLogic.BasicShipValue*GameLogic.TechRes_O[3] + (GameLogic.BaseCargo+GameLogic.CargoRaceBased[2])*GameLogic.TechRes_O[3]);
            ShipCost1PerS.text = string.Empty + ((GameLogic.TechRes_O[0] + GameLogic.TechRes_O[1]) * 400) + "/2s";
            CargoCost1PerS.text = string.Empty + ((GameLogic.TechRes_O[2] + GameLogic.TechRes_O[3]) * 500) + "/2s";
            HouseCost.text = string.Empty + ((int)Mathf.Pow(GameLogic.BasicHouseValue,GameLogic.Popul_HOUSE_O));
            MinerCost.text = string.Empty + ((int)Mathf.Pow(GameLogic.BasicMineValue,GameLogic.Resou_MINE_O));

            //stuff for camera
            Ship1.GetComponent<UnityEngine.UI.Image>().color = BLUE;
            Ship2.GetComponent<UnityEngine.UI.Image>().color = YELLOW;
            Cargo1.GetComponent<UnityEngine.UI.Image>().color = BLUE;
            Cargo2.GetComponent<UnityEngine.UI.Image>().color = YELLOW;

            Research1.text = GameLogic.TechRes_O[0] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_O[0]-1]) : string.Empty;
            Research2.text = GameLogic.TechRes_O[1] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_O[1]-1]) : string.Empty;
            Research3.text = GameLogic.TechRes_O[2] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_O[2]-1]) : string.Empty;
            Research4.text = GameLogic.TechRes_O[3] != 4 ? string.Empty + (GameLogic.TechResCOST[GameLogic.TechRes_O[3]-1]) : string.Empty;
        }
    }


    /// <summary>
    /// Buys one house for the chosen side when its resources cover BasicHouseValue raised to the
    /// number of houses already owned, then counts the house. If the side can't afford it, or
    /// SideChosen is unknown, all state stays untouched. For example, with a base of 3, the third
    /// house (2 owned) costs 9 and the next costs 27.
    /// </summary>
    public void BuyHouse()
    {
        Debug.Log("Buy House");
        if (GameLogic.SideChosen == 1) 
        {
            // The check casts to long, so a price past int range is never affordable; a price
            // that passes it fits the int deduction, and resources never go below zero here.
            if (GameLogic.Resou_A >= (long)Mathf.Pow(GameLogic.BasicHouseValue,GameLogic.Popul_HOUSE_A))
            {
                GameLogic.Resou_A -= (int)Mathf.Pow(GameLogic.BasicHouseValue,GameLogic.Popul_HOUSE_A);
                // The count rises only after the deduction, so the price paid is the one just
                // checked. The next call and the label both move to the next power.
                GameLogic.Popul_HOUSE_A++;
            }
        }
        else if (GameLogic.SideChosen == 2) 
        {
            // Side 2 follows the same order with Resou_H and Popul_HOUSE_H.
            if (GameLogic.Resou_H >= (long)Mathf.Pow(GameLogic.BasicHouseValue,GameLogic.Popul_HOUSE_H))
            {
                GameLogic.Resou_H -= (int)Mathf.Pow(GameLogic.BasicHouseValue,GameLogic.Popul_HOUSE_H);
                GameLogic.Popul_HOUSE_H++;
            }
        }
        else if (GameLogic.SideChosen == 3) 
        {
             // Side 3 follows the same order with Resou_O and Popul_HOUSE_O.
             if (GameLogic.Resou_O >= (long)Mathf.Pow(GameLogic.BasicHouseValue,GameLogic.Popul_HOUSE_O))
            {
                GameLogic.Resou_O -= (int)Mathf.Pow(GameLogic.BasicHouseValue,GameLogic.Popul_HOUSE_O);
                GameLogic.Popul_HOUSE_O++;
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as BuyHouse with BasicMineValue. The side's Resou_MINE counter is
    /// both the exponent of the price and the number raised after a purchase, so each mine costs
    /// more than the last when the base is above 1.
    /// </summary>
    public void BuyMine()
    {
        Debug.Log("Buy Mine");
        if (GameLogic.SideChosen == 1) 
        {
             if (GameLogic.Resou_A >= (long)Mathf.Pow(GameLogic.BasicMineValue,GameLogic.Resou_MINE_A))
            {
                GameLogic.Resou_A -= (int)Mathf.Pow(GameLogic.BasicMineValue,GameLogic.Resou_MINE_A);
                // Raising the counter here also raises the MinerCost label on the next Update.
                GameLogic.Resou_MINE_A++;
            }
        }
        else if (GameLogic.SideChosen == 2) 
        {
             if (GameLogic.Resou_H >= (long)Mathf.Pow(GameLogic.BasicMineValue,GameLogic.Resou_MINE_H))
            {
                GameLogic.Resou_H -= (int)Mathf.Pow(GameLogic.BasicMineValue,GameLogic.Resou_MINE_H);
                GameLogic.Resou_MINE_H++;
            }
        }
        else if (GameLogic.SideChosen == 3) 
        {
             if (GameLogic.Resou_O >= (long)Mathf.Pow(GameLogic.BasicMineValue,GameLogic.Resou_MINE_O))
            {
                GameLogic.Resou_O -= (int)Mathf.Pow(GameLogic.BasicMineValue,GameLogic.Resou_MINE_O);
                GameLogic.Resou_MINE_O++;
            }
        }
    }

    // Buy Technology Boosts
    public void BuyTechAttack()
    {
        // Raises tech slot 0 by one level when the side is below level 4, has at least one
        // research point and can pay TechResCOST for its current level. The four tech methods
        // share this body and differ only in the slot index. Each success costs resources, a
        // research point and some population.
        Debug.Log("Buy TechAttack");
        if (GameLogic.SideChosen == 1) 
        {
            // The affordability check uses the same index as the deduction, so the level must be
            // read before it is incremented. Level 4 is the last, as for the rival races.
            if (GameLogic.TechRes_A[0] != 4 && GameLogic.Research_A >= 1 && GameLogic.Resou_A >= GameLogic.TechResCOST[GameLogic.TechRes_A[0]-1])
            {
                // With int bounds, Random.Range excludes the upper bound, so the multiplier runs
                // from 1 to 5.
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                // Integer division drops the remainder first. A population of 23 gives 4 per step,
                // so between 4 and 20 die. Below 5 people nobody dies, and the loss never exceeds
                // the whole population.
                Casualties = (GameLogic.Popul_A / 5) * Casualties;
                GameLogic.Popul_A -= Casualties;
                // The price comes from the level before the increment below, matching the value
                // the check used.
                GameLogic.Resou_A -= GameLogic.TechResCOST[GameLogic.TechRes_A[0]-1];
                GameLogic.Research_A--;
                GameLogic.TechRes_A[0]++;
                // The message is sent on every successful purchase, even when the casualty count
                // is 0. Its first argument is the same side number as the branch.
                Notifications.SetMessageGen(1,"Accident during research. Casualties: " + Casualties);
            }
        }
        else if (GameLogic.SideChosen == 2) 
        {
            // Side 2 mirrors the block above with the _H fields and notification side 2.
            if (GameLogic.TechRes_H[0] != 4 && GameLogic.Research_H >= 1 && GameLogic.Resou_H >= GameLogic.TechResCOST[GameLogic.TechRes_H[0]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_H / 5) * Casualties;
                GameLogic.Popul_H -= Casualties;
                GameLogic.Resou_H -= GameLogic.TechResCOST[GameLogic.TechRes_H[0]-1];
                GameLogic.Research_H--;
                GameLogic.TechRes_H[0]++;
                Notifications.SetMessageGen(2,"Accident during research. Casualties: " + Casualties);
            }
        }
        else if (GameLogic.SideChosen == 3) 
        {
             // Side 3 mirrors it with the _O fields and notification side 3.
             if (GameLogic.TechRes_O[0] != 4 && GameLogic.Research_O >= 1 && GameLogic.Resou_O >= GameLogic.TechResCOST[GameLogic.TechRes_O[0]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_O / 5) * Casualties;
                GameLogic.Popul_O -= Casualties;
                GameLogic.Resou_O -= GameLogic.TechResCOST[GameLogic.TechRes_O[0]-1];
                GameLogic.Research_O--;
                GameLogic.TechRes_O[0]++;
                Notifications.SetMessageGen(3,"Accident during research. Casualties: " + Casualties);
            }
        }
    }

    /// <summary>
    /// Works the same way as BuyTechAttack but on tech slot 1, which is the second factor of the
    /// ship price and part of the ship rate shown by Update.
    /// </summary>
    public void BuyTechDef()
    {
        Debug.Log("Buy TechDef");
        if (GameLogic.SideChosen == 1) 
        {
            // The level guard sits before the price lookup for the same reason as in Update: &&
            // skips the index once the level is 4.
            if (GameLogic.TechRes_A[1] != 4 && GameLogic.Research_A >= 1 && GameLogic.Resou_A >= GameLogic.TechResCOST[GameLogic.TechRes_A[1]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_A / 5) * Casualties;
                GameLogic.Popul_A -= Casualties;
                GameLogic.Resou_A -= GameLogic.TechResCOST[GameLogic.TechRes_A[1]-1];
                GameLogic.Research_A--;
                GameLogic.TechRes_A[1]++;
                Notifications.SetMessageGen(1,"Accident during research. Casualties: " + Casualties);
            }
        }
        else if (GameLogic.SideChosen == 2) 
        {
            if (GameLogic.TechRes_H[1] != 4 && GameLogic.Research_H >= 1 && GameLogic.Resou_H >= GameLogic.TechResCOST[GameLogic.TechRes_H[1]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_H / 5) * Casualties;
                GameLogic.Popul_H -= Casualties;
                GameLogic.Resou_H -= GameLogic.TechResCOST[GameLogic.TechRes_H[1]-1];
                GameLogic.Research_H--;
                GameLogic.TechRes_H[1]++;
                Notifications.SetMessageGen(2,"Accident during research. Casualties: " + Casualties);
            }
        }
        else if (GameLogic.SideChosen == 3) 
        {
            // Side 3 uses the _O fields and notification side 3.
            if (GameLogic.TechRes_O[1] != 4 && GameLogic.Research_O >= 1 && GameLogic.Resou_O >= GameLogic.TechResCOST[GameLogic.TechRes_O[1]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_O / 5) * Casualties;
                GameLogic.Popul_O -= Casualties;
                GameLogic.Resou_O -= GameLogic.TechResCOST[GameLogic.TechRes_O[1]-1];
                GameLogic.Research_O--;
                GameLogic.TechRes_O[1]++;
                Notifications.SetMessageGen(3,"Accident during research. Casualties: " + Casualties);
            }
        }
    }

    /// <summary>
    /// Works the same way as BuyTechAttack but on tech slot 2. In Update, this slot feeds only the
    /// cargo rate label.
    /// </summary>
    public void BuyTechSpeed()
    {
        Debug.Log("Buy TechSpeed");
        if (GameLogic.SideChosen == 1) 
        {
            if (GameLogic.TechRes_A[2] != 4 && GameLogic.Research_A >= 1 && GameLogic.Resou_A >= GameLogic.TechResCOST[GameLogic.TechRes_A[2]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_A / 5) * Casualties;
                GameLogic.Popul_A -= Casualties;
                GameLogic.Resou_A -= GameLogic.TechResCOST[GameLogic.TechRes_A[2]-1];
                GameLogic.Research_A--;
                GameLogic.TechRes_A[2]++;
                Notifications.SetMessageGen(1,"Accident during research. Casualties: " + Casualties);
            }
        }
        else if (GameLogic.SideChosen == 2) 
        {
            // Side 2 uses the _H fields and notification side 2.
            if (GameLogic.TechRes_H[2] != 4 && GameLogic.Research_H >= 1 && GameLogic.Resou_H >= GameLogic.TechResCOST[GameLogic.TechRes_H[2]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_H / 5) * Casualties;
                GameLogic.Popul_H -= Casualties;
                GameLogic.Resou_H -= GameLogic.TechResCOST[GameLogic.TechRes_H[2]-1];
                GameLogic.Research_H--;
                GameLogic.TechRes_H[2]++;
                Notifications.SetMessageGen(2,"Accident during research. Casualties: " + Casualties);
            }
        }
        else if (GameLogic.SideChosen == 3) 
        {
            if (GameLogic.TechRes_O[2] != 4 && GameLogic.Research_O >= 1 && GameLogic.Resou_O >= GameLogic.TechResCOST[GameLogic.TechRes_O[2]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_O / 5) * Casualties;
                GameLogic.Popul_O -= Casualties;
                GameLogic.Resou_O -= GameLogic.TechResCOST[GameLogic.TechRes_O[2]-1];
                GameLogic.Research_O--;
                GameLogic.TechRes_O[2]++;
                Notifications.SetMessageGen(3,"Accident during research. Casualties: " + Casualties);
            }
        }
    }

    /// <summary>
    /// Works the same way as BuyTechAttack but on tech slot 3, which multiplies the cargo price and
    /// adds to the cargo rate in Update.
    /// </summary>
    public void BuyTechCargo()
    {
        Debug.Log("Buy TechCargo");
        if (GameLogic.SideChosen == 1) 
        {
            if (GameLogic.TechRes_A[3] != 4 && GameLogic.Research_A >= 1 && GameLogic.Resou_A >= GameLogic.TechResCOST[GameLogic.TechRes_A[3]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_A / 5) * Casualties;
                GameLogic.Popul_A -= Casualties;
                GameLogic.Resou_A -= GameLogic.TechResCOST[GameLogic.TechRes_A[3]-1];
                GameLogic.Research_A--;
                // After this increment, the next Update shows a higher cargo price, because the
                // price is linear in this level.
                GameLogic.TechRes_A[3]++;
                Notifications.SetMessageGen(1,"Accident during research. Casualties: " + Casualties);
            }
        }
        else if (GameLogic.SideChosen == 2) 
        {
            if (GameLogic.TechRes_H[3] != 4 && GameLogic.Research_H >= 1 && GameLogic.Resou_H >= GameLogic.TechResCOST[GameLogic.TechRes_H[3]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_H / 5) * Casualties;
                GameLogic.Popul_H -= Casualties;
                GameLogic.Resou_H -= GameLogic.TechResCOST[GameLogic.TechRes_H[3]-1];
                GameLogic.Research_H--;
                GameLogic.TechRes_H[3]++;
                Notifications.SetMessageGen(2,"Accident during research. Casualties: " + Casualties);
            }
        }
        else if (GameLogic.SideChosen == 3) 
        {
            // Side 3 uses the _O fields and notification side 3.
            if (GameLogic.TechRes_O[3] != 4 && GameLogic.Research_O >= 1 && GameLogic.Resou_O >= GameLogic.TechResCOST[GameLogic.TechRes_O[3]-1])
            {
                int Casualties = UnityEngine.Random.Range(0,5)+1;
                Casualties = (GameLogic.Popul_O / 5) * Casualties;
                GameLogic.Popul_O -= Casualties;
                GameLogic.Resou_O -= GameLogic.TechResCOST[GameLogic.TechRes_O[3]-1];
                GameLogic.Research_O--;
                GameLogic.TechRes_O[3]++;
                Notifications.SetMessageGen(3,"Accident during research. Casualties: " + Casualties);
            }
        }
    }
}
