/*
 * Mirrors the shared GameLogic statistics into on-screen text every frame and keeps no state of
 * its own. It shows per-race population and resources, buildings, ship and cargo counts on each
 * route, four research levels per race, and a derived net resource rate for each race. Nothing is
 * cached, so the labels show the values as of that frame.
 */
using TMPro;
using UnityEngine;

public class OnlyStatsSet : MonoBehaviour
{

    /// <summary>
    /// Labels for current population and resource totals. Like every label here, they must be set
    /// in the Inspector, because Update writes to each one without a null check.
    /// </summary>
    public TextMeshProUGUI Apop = null;
    public TextMeshProUGUI Hpop = null;
    public TextMeshProUGUI Opop = null;
    public TextMeshProUGUI Ares = null;
    public TextMeshProUGUI Hres = null;
    public TextMeshProUGUI Ores = null;

    /// <summary>
    /// Building counts, houses and mines, one label per race.
    /// </summary>
    public TextMeshProUGUI Popul_HOUSE_ATEXT = null; 
    public TextMeshProUGUI Popul_HOUSE_HTEXT = null; 
    public TextMeshProUGUI Popul_HOUSE_OTEXT = null; 
    public TextMeshProUGUI Resou_MINE_ATEXT = null; 
    public TextMeshProUGUI Resou_MINE_HTEXT = null;
    public TextMeshProUGUI Resou_MINE_OTEXT = null;

    /// <summary>
    /// Ship and cargo counts per route. Each route appears twice, once for each race that serves
    /// it, and each race's pair of routes feeds its rate below.
    /// </summary>
    public TextMeshProUGUI AH_A_ShipTEXT = null; 
    public TextMeshProUGUI AH_H_ShipTEXT= null;
    public TextMeshProUGUI HO_H_ShipTEXT = null;
    public TextMeshProUGUI HO_O_ShipTEXT= null;
    public TextMeshProUGUI OA_O_ShipTEXT= null;
    public TextMeshProUGUI OA_A_ShipTEXT= null;
    public TextMeshProUGUI AH_A_CargoTEXT= null;
    public TextMeshProUGUI AH_H_CargoTEXT= null;
    public TextMeshProUGUI HO_H_CargoTEXT= null;
    public TextMeshProUGUI HO_O_CargoTEXT= null;
    public TextMeshProUGUI OA_O_CargoTEXT= null;
    public TextMeshProUGUI OA_A_CargoTEXT= null;

    /// <summary>
    /// Four research levels per race, read from indexes 0 to 3 of each TechRes array, so those
    /// arrays need at least four entries.
    /// </summary>
    public TextMeshProUGUI Research_A_1TEXT = null;
    public TextMeshProUGUI Research_A_2TEXT = null;
    public TextMeshProUGUI Research_A_3TEXT = null;
    public TextMeshProUGUI Research_A_4TEXT = null;
    public TextMeshProUGUI Research_H_1TEXT = null;
    public TextMeshProUGUI Research_H_2TEXT = null;
    public TextMeshProUGUI Research_H_3TEXT = null;
    public TextMeshProUGUI Research_H_4TEXT = null;
    public TextMeshProUGUI Research_O_1TEXT = null;
    public TextMeshProUGUI Research_O_2TEXT = null;
    public TextMeshProUGUI Research_O_3TEXT = null;
    public TextMeshProUGUI Research_O_4TEXT = null;

    /// <summary>
    /// Net resource rate labels, one per race, filled with a value derived in Update rather than a
    /// stored field.
    /// </summary>
    public TextMeshProUGUI AperS = null;
    public TextMeshProUGUI HperS = null;
    public TextMeshProUGUI OperS = null;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Prefixing an empty string turns each value into its text form.
        Apop.text = "" + GameLogic.Popul_A;
        Hpop.text = "" + GameLogic.Popul_H;
        Opop.text = "" + GameLogic.Popul_O;
        Ares.text = "" + GameLogic.Resou_A;
        Hres.text = "" + GameLogic.Resou_H;
        Ores.text = "" + GameLogic.Resou_O;

        // Rate is (BaseResourceGrow + race bonus + population) × mines, minus
        // (TechRes[0]+TechRes[1])×500 for each ship and (TechRes[2]+TechRes[3])×800 for each cargo
        // on the race's two routes. All subtractions run left to right before the string is
        // appended. For example, (10+5+5)×2 = 40; one AH ship with levels 1 and 0 costs 500, so
        // the label reads -460/2s.
        AperS.text = ((GameLogic.BaseResourceGrow + GameLogic.ResourcesRaseBased[0] + (GameLogic.Popul_A)) * GameLogic.Resou_MINE_A) - (GameLogic.AH_A_Ship * ((GameLogic.TechRes_A[0] + GameLogic.TechRes_A[1]) * 500)) - (GameLogic.AH_A_Cargo * ((GameLogic.TechRes_A[2] + GameLogic.TechRes_A[3]) * 800)) - (GameLogic.OA_A_Ship * ((GameLogic.TechRes_A[0] + GameLogic.TechRes_A[1]) * 500)) - (GameLogic.OA_A_Cargo * ((GameLogic.TechRes_A[2] + GameLogic.TechRes_A[3]) * 800)) + "/2s";
        // Same rule for H, which pays on its HO and AH routes.
        HperS.text = ((GameLogic.BaseResourceGrow + GameLogic.ResourcesRaseBased[1] + (GameLogic.Popul_H)) * GameLogic.Resou_MINE_H) - (GameLogic.HO_H_Ship * ((GameLogic.TechRes_H[0] + GameLogic.TechRes_H[1]) * 500)) - (GameLogic.HO_H_Cargo * ((GameLogic.TechRes_H[2] + GameLogic.TechRes_H[3]) * 800)) - (GameLogic.AH_H_Ship * ((GameLogic.TechRes_H[0] + GameLogic.TechRes_H[1]) * 500)) - (GameLogic.AH_H_Cargo * ((GameLogic.TechRes_H[2] + GameLogic.TechRes_H[3]) * 800)) + "/2s";
        // Same rule for O, which pays on its OA and HO routes.
        OperS.text = ((GameLogic.BaseResourceGrow + GameLogic.ResourcesRaseBased[2] + (GameLogic.Popul_O)) * GameLogic.Resou_MINE_O) - (GameLogic.OA_O_Ship * ((GameLogic.TechRes_O[0] + GameLogic.TechRes_O[1]) * 500)) - (GameLogic.OA_O_Cargo * ((GameLogic.TechRes_O[2] + GameLogic.TechRes_O[3]) * 800)) - (GameLogic.HO_O_Ship * ((GameLogic.TechRes_O[0] + GameLogic.TechRes_O[1]) * 500)) - (GameLogic.HO_O_Cargo * ((GameLogic.TechRes_O[2] + GameLogic.TechRes_O[3]) * 800)) + "/2s";

        Popul_HOUSE_ATEXT.text = "" + GameLogic.Popul_HOUSE_A;
        Popul_HOUSE_HTEXT.text = "" + GameLogic.Popul_HOUSE_H;
        Popul_HOUSE_OTEXT.text = "" + GameLogic.Popul_HOUSE_O;
        Resou_MINE_ATEXT.text = "" + GameLogic.Resou_MINE_A;
        Resou_MINE_HTEXT.text = "" + GameLogic.Resou_MINE_H;
        Resou_MINE_OTEXT.text = "" + GameLogic.Resou_MINE_O;

        AH_A_ShipTEXT.text = "" + GameLogic.AH_A_Ship;
        AH_H_ShipTEXT.text = "" + GameLogic.AH_H_Ship;
        HO_H_ShipTEXT.text = "" + GameLogic.HO_H_Ship;
        HO_O_ShipTEXT.text = "" + GameLogic.HO_O_Ship;
        OA_O_ShipTEXT.text = "" + GameLogic.OA_O_Ship;
        OA_A_ShipTEXT.text = "" + GameLogic.OA_A_Ship;
        AH_A_CargoTEXT.text = "" + GameLogic.AH_A_Cargo;
        AH_H_CargoTEXT.text = "" + GameLogic.AH_H_Cargo;
        HO_H_CargoTEXT.text = "" + GameLogic.HO_H_Cargo;
        HO_O_CargoTEXT.text = "" + GameLogic.HO_O_Cargo;
        OA_O_CargoTEXT.text = "" + GameLogic.OA_O_Cargo;
        OA_A_CargoTEXT.text = "" + GameLogic.OA_A_Cargo;

        Research_A_1TEXT.text = "" + GameLogic.TechRes_A[0];
        Research_A_2TEXT.text = "" + GameLogic.TechRes_A[1];
        Research_A_3TEXT.text = "" + GameLogic.TechRes_A[2];
        Research_A_4TEXT.text = "" + GameLogic.TechRes_A[3];
        Research_H_1TEXT.text = "" + GameLogic.TechRes_H[0];
        Research_H_2TEXT.text = "" + GameLogic.TechRes_H[1];
        Research_H_3TEXT.text = "" + GameLogic.TechRes_H[2];
        Research_H_4TEXT.text = "" + GameLogic.TechRes_H[3];
        Research_O_1TEXT.text = "" + GameLogic.TechRes_O[0];
        Research_O_2TEXT.text = "" + GameLogic.TechRes_O[1];
        Research_O_3TEXT.text = "" + GameLogic.TechRes_O[2];
        Research_O_4TEXT.text = "" + GameLogic.TechRes_O[3];
    }
}
