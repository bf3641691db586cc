/*
 * Runs a three-race simulation from one MonoBehaviour. Public static fields hold each race's
 * population, resources, buildings, tech levels and pair attitude values, so other scripts can
 * read and change them directly. Start resets those statics for a new scene, and ChoseSide sets
 * the player's race. Only after a side is set does Update advance its 1-, 5- and 60-second timers,
 * grow the economies, and let the races the player does not control build, research and send ships
 * through SpawnUnitMAIN. The Buy methods spend the player's resources through the same
 * SpawnUnitMAIN. On every frame, Update also checks the pair values touching the player's race and
 * may load an ending scene through the GameOver coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Inspector values reach the instance fields only. The static fields first take their initializer
/// values and are then overwritten in Start.
/// </summary>
public class GameLogic : MonoBehaviour
{
    /// <summary>
    /// Resource growth per second is BaseResourceGrow, plus the race's entry in ResourcesRaseBased,
    /// plus its population, all times its mine count. Each per-race array here is indexed by race
    /// number minus one, so index 0 is race 1.
    /// </summary>
    [HideInInspector] public static int BaseResourceGrow = 2;
    [HideInInspector] public static int[] ResourcesRaseBased = { 0, 6, -1 };
    [HideInInspector] public static int BaseSpeed = 2;
    [HideInInspector] public static int[] SpeedRaceBased = { 0, -1, 1 };
    /// <summary>
    /// A cargo ship's price is BasicShipValue plus BaseCargo plus CargoRaceBased[race - 1], times
    /// the cargo tech level. With Start's values at level 1, race 1 pays 800 + 1000 = 1800, race 2
    /// pays 1400 and race 3 pays 2200.
    /// </summary>
    [HideInInspector] public static int BaseCargo = 1000;
    [HideInInspector] public static int[] CargoRaceBased = { 0, -400, 400 };
    [HideInInspector] public static int BaseAttack = 2;
    [HideInInspector] public static int[] AttackRaceBased = { 0, 1, -1 };
    [HideInInspector] public static int BaseDeffence = 2;
    [HideInInspector] public static int[] DeffenceRaceBased = { 0, 1, -1 };

    /// <summary>
    /// An attack ship's price is BasicShipValue times the tech levels at indices 0 and 1. With
    /// Start's 800, that is 800 at levels 1 and 1, and 800 * 4 * 4 = 12800 when both are at 4.
    /// </summary>
    [HideInInspector] public static int BasicShipValue = 1000;
    [HideInInspector] public static int BasicHouseValue = 100; // Нужны для прогрессии цены, иначе предметы будут равного стоимосит постоянно
    /// <summary>
    /// This is the base of the mine price, raised to the current mine count. Each supernova adds 1
    /// to it, so a level-1 mine costs 2 before the first supernova and 3 after it.
    /// </summary>
    [HideInInspector] public static int BasicMineValue = 2;

    /// <summary>
    /// While this is zero, Update's timers stay stopped. Each AI block below skips the race whose
    /// number equals this value.
    /// </summary>
    [HideInInspector] public static int SideChosen = 0; // 0 - N/A; 1 - A; 2 - H; 3 - O.
    
    /// <summary>
    /// Population per race. These are clamped to 0..100000 at the end of each Update once a side is
    /// chosen.
    /// </summary>
    [HideInInspector] public static int Popul_A = 0;
    [HideInInspector] public static int Popul_H = 0;
    [HideInInspector] public static int Popul_O = 0;

    /// <summary>
    /// Resource stocks per race. Each purchase in this class compares the stock with the full price
    /// before subtracting it.
    /// </summary>
    [HideInInspector] public static int Resou_A = 0;
    [HideInInspector] public static int Resou_H = 0;
    [HideInInspector] public static int Resou_O = 0;

    /// <summary>
    /// House counts start at 1. Each one multiplies population growth, and the next one costs
    /// BasicHouseValue raised to the current count.
    /// </summary>
    [HideInInspector] public static int Popul_HOUSE_A = 1;
    [HideInInspector] public static int Popul_HOUSE_H = 1;
    [HideInInspector] public static int Popul_HOUSE_O = 1;

    /// <summary>
    /// Mine counts start at 1 and multiply resource growth. A supernova sets all three back to 1.
    /// </summary>
    [HideInInspector] public static int Resou_MINE_A = 1;
    [HideInInspector] public static int Resou_MINE_H = 1;
    [HideInInspector] public static int Resou_MINE_O = 1;

    /// <summary>
    /// Tech levels run from 1 to 4. AI research leaves an index alone once it reaches 4, and an
    /// upgrade from level L costs TechResCOST[L - 1].
    /// </summary>
    [HideInInspector] public static int[] TechRes_A = { 1, 1, 1, 1 };
    [HideInInspector] public static int[] TechRes_H = { 1, 1, 1, 1 };
    [HideInInspector] public static int[] TechRes_O = { 1, 1, 1, 1 }; //0 - Shield | 1 - Weapon | 2 - Engine | 3 - Cargo

    [HideInInspector] public static int[] TechResCOST = { 6000, 250000, 100000 }; //0 - 1 to 2 | 1 - 2 to 3 | 2 - 3 to 4 

    /// <summary>
    /// For each AI race this is rolled as 1..32 on the 60-second tick. The 5-second research step
    /// maps it to a tech index through per-race thresholds, and the starting 0 selects index 0.
    /// </summary>
    [HideInInspector] public static int TechAwant = 0;
    [HideInInspector] public static int TechHwant = 0;
    [HideInInspector] public static int TechOwant = 0;

    /// <summary>
    /// On the 5-second tick these are compared in pairs: AH_A_Ship with AH_H_Ship, HO_H_Ship with
    /// HO_O_Ship, and OA_A_Ship with OA_O_Ship. This class only resets and reads them.
    /// </summary>
    [HideInInspector] public static int AH_A_Ship = 0;
    [HideInInspector] public static int AH_H_Ship = 0;
    [HideInInspector] public static int HO_H_Ship = 0;
    [HideInInspector] public static int HO_O_Ship = 0;
    [HideInInspector] public static int OA_O_Ship = 0;
    [HideInInspector] public static int OA_A_Ship = 0;

    /// <summary>
    /// This class reads these counts only as a gate. A race sends a cargo reply to a pair only
    /// while its own counter for that pair is 0.
    /// </summary>
    [HideInInspector] public static int AH_A_Cargo = 0;
    [HideInInspector] public static int AH_H_Cargo = 0;
    [HideInInspector] public static int HO_H_Cargo = 0;
    [HideInInspector] public static int HO_O_Cargo = 0;
    [HideInInspector] public static int OA_O_Cargo = 0;
    [HideInInspector] public static int OA_A_Cargo = 0;

    // Stuff to help figure out Who will NPC react to the most
    // 0 - N/A
    // 1 - Ship
    // 2 - Cargo
    [HideInInspector] public static int ApreferTo_H = 0;
    /// <summary>
    /// Each flag is consumed on the 1-second tick for races the player does not control. A 1, or a
    /// 2 whose cargo gate is open, gets one random roll and is then set back to 0. A 2 whose
    /// matching cargo counter is not 0 stays as it is and is tried again next second.
    /// </summary>
    [HideInInspector] public static int ApreferTo_O = 0;
    [HideInInspector] public static int HpreferTo_A = 0;
    [HideInInspector] public static int HpreferTo_O = 0;
    [HideInInspector] public static int OpreferTo_A = 0;
    [HideInInspector] public static int OpreferTo_H = 0;

    /// <summary>
    /// Pair attitude values start at 60, 50 and 40. Update clamps them to 0..100 and truncates them
    /// on every frame. The AI rolls use them to split cargo from attack, and the ending checks
    /// compare them with exactly 0 and 100.
    /// </summary>
    [HideInInspector] public static float Agress_A_H = 60;
    [HideInInspector] public static float Agress_H_O = 50;
    [HideInInspector] public static float Agress_O_A = 40;

    /// <summary>
    /// Research points go to all three races, the player's included, on each 60-second tick. Each
    /// AI tech upgrade spends one.
    /// </summary>
    [HideInInspector] public static int Research_A = 0;
    [HideInInspector] public static int Research_H = 0;
    [HideInInspector] public static int Research_O = 0;

    [HideInInspector] public static float Prec_PlanetAttack = 1f;
    [HideInInspector] public static float Prec_ShipDestroy = 0.05f;
    [HideInInspector] public static float Prec_CargoDestroy = 1f;
    [HideInInspector] public static float Prec_CargoCollect = 1f;
    [HideInInspector] public static int Planet_KillPop = 10;

    [SerializeField] public int ShowStats;

    /// <summary>
    /// Player-facing labels, filled on every frame once a side is chosen.
    /// </summary>
    [SerializeField] public TextMeshProUGUI YourPop;
    [SerializeField] public TextMeshProUGUI YourRes;

    /// <summary>
    /// AgressH_A shows Agress_A_H, AgressH_O shows Agress_H_O and AgressO_A shows Agress_O_A.
    /// </summary>
    [SerializeField] public TextMeshProUGUI AgressH_A;
    [SerializeField] public TextMeshProUGUI AgressO_A;
    [SerializeField] public TextMeshProUGUI AgressH_O;

    /// <summary>
    /// These are spawn origins. SpawnUnitMAIN takes each planet's x and z and places ships at
    /// height 1.
    /// </summary>
    [SerializeField] public Transform PlanetA;
    [SerializeField] public Transform PlanetH;
    [SerializeField] public Transform PlanetO;

    /// <summary>
    /// Camera follow targets, assigned by ChoseSide.
    /// </summary>
    [SerializeField] public Transform StarA;
    [SerializeField] public Transform StarH;
    [SerializeField] public Transform StarO;

    /// <summary>
    /// Attack ship prefabs. Each must carry a ShipAttacker component, because SpawnUnitMAIN sets
    /// its MainGoalNum right after instantiating.
    /// </summary>
    [SerializeField] public GameObject ShipA;
    [SerializeField] public GameObject ShipH;
    [SerializeField] public GameObject ShipO;

    /// <summary>
    /// Cargo ship prefabs. Each must carry a CargoShip component for the same goal assignment.
    /// </summary>
    [SerializeField] public GameObject ShipCargoA;
    [SerializeField] public GameObject ShipCargoH;
    [SerializeField] public GameObject ShipCargoO;

    /// <summary>
    /// Played on a supernova roll, in the same step that resets all mines.
    /// </summary>
    [SerializeField] public ParticleSystem SuperNova;

    /// <summary>
    /// Only the y component of this transform's local rotation quaternion is read. It is used to
    /// count passes near zero.
    /// </summary>
    [SerializeField] public Transform P1Conj;
    /// <summary>
    /// Number of counted passes. At 9 the conjunction event fires and the count restarts at 1.
    /// </summary>
    public int FullRots;

    private int SupNovaRandom;

    /// <summary>
    /// These are instance fields, so inspector values apply and Start leaves them alone. Growth per
    /// second is (BasePopulationGrow + PopulationRaseBased[race - 1]) times the house count, which
    /// with these defaults gives 2, 1 and 3 per house.
    /// </summary>
    [SerializeField] public int BasePopulationGrow = 2;
    [SerializeField] public int[] PopulationRaseBased = { 0, -1, 1 };
    /// <summary>
    /// The timers run only while SideChosen is nonzero. When one passes its limit it is set back to
    /// 0 rather than reduced by the limit, so the time over the limit is lost on each tick.
    /// </summary>
    private float EVERY1sTIMER = 0.0f, EVERY5sTIMER = 0.0f, EVERY60sTIMER = 0.0f;

    /// <summary>
    /// Arms the pass counter. It is cleared when a pass is counted and set again once the rotation
    /// leaves the wider band.
    /// </summary>
    public bool CountRot = true;

    /// <summary>
    /// Divides the supernova roll range. It starts at 1, grows by 1 on every 60-second tick, and
    /// returns to 1 after a supernova.
    /// </summary>
    private int MoreSupNovaChance = 1;

    /// <summary>
    /// This is an instance field, so a freshly loaded scene starts with it false and its own
    /// GameOver can run once.
    /// </summary>
    private bool GameOverStarted;

    /// <summary>
    /// Receives the "End" trigger from GameOver.
    /// </summary>
    [SerializeField] public Animator Transition;


    /// <summary>
    /// Static fields keep their values between scene loads, so each one the simulation uses is set
    /// back here before play. Several values differ from the field initializers: BasicShipValue
    /// 800, BasicHouseValue 50 and a last TechResCOST entry of 500000. After Start, these are the
    /// values in effect. The arrays are replaced by new ones, so any reference taken to an old
    /// array no longer sees the game's values.
    /// </summary>
    private void Start()
    {
        BaseSpeed = 2;
        SpeedRaceBased = new int[] { 0, -1, 1 };
        BaseCargo = 1000;
        CargoRaceBased = new int[] { 0, -400, 400 };
        BaseAttack = 2;
        AttackRaceBased = new int[] { 0, 1, -1 };
        BaseDeffence = 2;
        DeffenceRaceBased = new int[] { 0, 1, -1 };

        BasicShipValue = 800;
        BasicHouseValue = 50;
        BasicMineValue = 2;

        SideChosen = 0;

        BaseResourceGrow = 2;
        ResourcesRaseBased = new int[] { 0, 6, -1 };

        Popul_A = 0;
        Popul_H = 0;
        Popul_O = 0;

        Resou_A = 0;
        Resou_H = 0;
        Resou_O = 0;

        Popul_HOUSE_A = 1;
        Popul_HOUSE_H = 1;
        Popul_HOUSE_O = 1;

        Resou_MINE_A = 1;
        Resou_MINE_H = 1;
        Resou_MINE_O = 1;

        TechRes_A = new[] { 1, 1, 1, 1 };
        TechRes_H = new[] { 1, 1, 1, 1 };
        TechRes_O = new[] { 1, 1, 1, 1 };

        TechResCOST = new[] { 6000, 250000, 500000 };

        TechAwant = 0;
        TechHwant = 0;
        TechOwant = 0;

        AH_A_Ship = 0;
        AH_H_Ship = 0;
        HO_H_Ship = 0;
        HO_O_Ship = 0;
        OA_O_Ship = 0;
        OA_A_Ship = 0;

        AH_A_Cargo = 0;
        AH_H_Cargo = 0;
        HO_H_Cargo = 0;
        HO_O_Cargo = 0;
        OA_O_Cargo = 0;
        OA_A_Cargo = 0;

        ApreferTo_H = 0;
        ApreferTo_O = 0;
        HpreferTo_A = 0;
        HpreferTo_O = 0;
        OpreferTo_A = 0;
        OpreferTo_H = 0;

        Agress_A_H = 60;
        Agress_H_O = 50;
        Agress_O_A = 40;

        Research_A = 0;
        Research_H = 0;
        Research_O = 0;

        Prec_PlanetAttack = 1f;
        Prec_ShipDestroy = 0.05f;
        Prec_CargoDestroy = 1f;
        Prec_CargoCollect = 1f;
        Planet_KillPop = 10;
    }
    /// <summary>
    /// Plays the exit transition, then waits 1.5 seconds before loading the scene. Only the first
    /// start runs; the later frames on which the end condition still holds start nothing.
    /// </summary>
    IEnumerator GameOver(string scene)
    {
        if (GameOverStarted)
        {
            yield break;
        }
        GameOverStarted = true;
        Transition.SetTrigger("End");

        // The wait gives the "End" transition time to play before LoadScene replaces the scene.
        yield return new WaitForSeconds(1.5f);

        SceneManager.LoadScene(scene);
    }
    /// <summary>
    /// Each frame runs in a fixed order: ending checks, conjunction counting, then, once a side is
    /// chosen, the 1-, 5- and 60-second ticks, clamping and labels. The ending checks read the
    /// values left by the previous frame's clamp. The clamp runs after all ticks, so the values
    /// left at the end of a frame are within range.
    /// </summary>
    private void Update()
    {
        // For race 1, the two pair values that involve it are Agress_A_H and Agress_O_A. Both at 0
        // loads "killed", both at 100 loads "saved", and one at 0 with the other at 100 loads
        // "ignored". Any other mix keeps playing. StartCoroutine is called on every frame the
        // condition holds, and the guard inside GameOver absorbs the repeats.
        if (SideChosen == 1)
        {
            if (Agress_A_H == 0 && Agress_O_A == 0)
            {
                StartCoroutine(GameOver("killed"));
            }
            else if (Agress_A_H == 100 && Agress_O_A == 100)
            {
                StartCoroutine(GameOver("saved"));
            }
            else if ((Agress_A_H == 0 && Agress_O_A == 100) || (Agress_A_H == 100 && Agress_O_A == 0))
            {
                StartCoroutine(GameOver("ignored"));
            }
        }
        // The same rule applies for race 2, using Agress_A_H and Agress_H_O.
        if (SideChosen == 2)
        {
            if (Agress_A_H == 0 && Agress_H_O == 0)
            {
                StartCoroutine(GameOver("killed"));
            }
            else if (Agress_A_H == 100 && Agress_H_O == 100)
            {
                StartCoroutine(GameOver("saved"));
            }
            else if ((Agress_A_H == 0 && Agress_H_O == 100) || (Agress_A_H == 100 && Agress_H_O == 0))
            {
                StartCoroutine(GameOver("ignored"));
            }
        }
        // The same rule applies for race 3, using Agress_H_O and Agress_O_A.
        if (SideChosen == 3)
        {
            if (Agress_H_O == 0 && Agress_O_A == 0)
            {
                StartCoroutine(GameOver("killed"));
            }
            else if (Agress_H_O == 100 && Agress_O_A == 100)
            {
                StartCoroutine(GameOver("saved"));
            }
            else if ((Agress_H_O == 0 && Agress_O_A == 100) || (Agress_H_O == 100 && Agress_O_A == 0))
            {
                StartCoroutine(GameOver("ignored"));
            }
        }
        /*
     * Planet not moving onlt rotating, so offset from 0 is slight
     */
        if (P1Conj.localRotation.y >= -0.03f)
        {
            // A pass counts once when y is inside -0.03..0.02 while CountRot is set. The re-arm
            // test below needs y at 0.03 or above, or -0.04 or below. That leaves a gap around the
            // counting band where nothing changes, so small wobble at its edges does not count one
            // pass twice.
            if (P1Conj.localRotation.y <= 0.02f)
            {
                if (CountRot)
                {
                    CountRot = false;
                    FullRots++;
                }
            }
        }
        if (P1Conj.localRotation.y >= 0.03f || P1Conj.localRotation.y <= -0.04f)
        {
            CountRot = true;
        }
        // Resetting to 1 rather than 0 means each later event comes after eight more passes, not
        // nine.
        if (FullRots == 9)
        {
            FullRots = 1;
            // Integer division removes 90 for each full hundred. For 1234, 1234 / 100 = 12 and 12
            // * 90 = 1080 are removed, leaving 154. Below 100 nobody is removed. This runs even
            // before a side is chosen.
            Popul_A -= (Popul_A / 100) * 90;
            Popul_H -= (Popul_H / 100) * 90;
            Popul_O -= (Popul_O / 100) * 90;
            Notifications.SetMessageGen(0, "Planetary conjunction. Gravity stopped working. Only a few survived.");
        }
        // Everything from here on waits for a side. With SideChosen at 0 there is no growth, AI
        // action or label update, though the conjunction counting above still runs.
        if (SideChosen != 0)
        {
            EVERY1sTIMER += Time.deltaTime;
            EVERY5sTIMER += Time.deltaTime;
            EVERY60sTIMER += Time.deltaTime;
            if (EVERY1sTIMER > 1.0f)
            {
                EVERY1sTIMER = 0.0f;
                // Random.Range with ints excludes the maximum, so while MoreSupNovaChance is 1 the
                // roll is 0..2499, and 0 or 1 fires. That is 2 chances in 2500 each second, rising
                // to 2 in 1250 after one minute without a supernova.
                SupNovaRandom = Random.Range(0, 2500 / MoreSupNovaChance);
                if (SupNovaRandom <= 1)
                {
                    //Play particles
                    SuperNova.Play();
                    MoreSupNovaChance = 1;
                    Notifications.SetMessageGen(0, "Supernova explosion. All drills stopped working.");
                    // Mines drop back to 1 and BasicMineValue grows, so rebuilding costs more than
                    // before. A level-1 mine goes from 2 to 3.
                    Resou_MINE_A = 1;
                    Resou_MINE_H = 1;
                    Resou_MINE_O = 1;
                    BasicMineValue += 1;
                }
                // Population grows before resources on the same tick, so the resource formula
                // already counts this second's new people. For race 1 with the defaults, 1 house,
                // 1 mine and population 0, population becomes 2 and resources gain (2 + 0 + 2) * 1
                // = 4.
                Popul_A += (BasePopulationGrow+PopulationRaseBased[0])*Popul_HOUSE_A;
                Popul_H += (BasePopulationGrow+PopulationRaseBased[1])*Popul_HOUSE_H;
                Popul_O += (BasePopulationGrow+PopulationRaseBased[2])*Popul_HOUSE_O;

                Resou_A += (BaseResourceGrow + ResourcesRaseBased[0]   + Popul_A)*Resou_MINE_A;
                Resou_H += (BaseResourceGrow + ResourcesRaseBased[1]   + Popul_H)*Resou_MINE_H;
                Resou_O += (BaseResourceGrow + ResourcesRaseBased[2]   + Popul_O)*Resou_MINE_O;

                // Attack after attacked
                if (SideChosen != 1)
                {
                    // Race 1 answers either flag with a 51-in-101 roll, because Random.Range(0,
                    // 101) gives 0..100 and 0..50 passes. It sends a ship only if it can pay. The
                    // flag is cleared after the roll whether or not a ship went out.
                    if (ApreferTo_H == 1)
                    {
                        int Ach = Random.Range(0, 101);
                        if (Ach >= 0 && Ach <= 50 && Resou_A >= BasicShipValue * TechRes_A[0] * TechRes_A[1])
                        {
                            Resou_A -= (BasicShipValue * TechRes_A[0] * TechRes_A[1]);
                            SpawnUnitMAIN(false, 1, 2);
                            if (SideChosen == 2)
                            {
                                Notifications.SetMessageGen(1, "Sended attack ship in response to your attack");
                            }

                        }
                        ApreferTo_H = 0;
                    }
                    else if (ApreferTo_H == 2 && AH_A_Cargo == 0)
                    {
                        int Ach2 = Random.Range(0, 101);
                        if (Ach2 >= 0 && Ach2 <= 50 && Resou_A >= BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3])
                        {
                            Resou_A -= (BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3]);
                            SpawnUnitMAIN(true, 1, 2);
                            if (SideChosen == 2)
                            {
                                Notifications.SetMessageGen(1, "Send cargo ship back as a thanks");
                            }

                        }
                        ApreferTo_H = 0;
                    }
                    if (ApreferTo_O == 1)
                    {
                        int Ach3 = Random.Range(0, 101);
                        if (Ach3 >= 0 && Ach3 <= 50 && Resou_A >= BasicShipValue * TechRes_A[0] * TechRes_A[1])
                        {
                            Resou_A -= (BasicShipValue * TechRes_A[0] * TechRes_A[1]);
                            SpawnUnitMAIN(false, 1, 3);
                            if (SideChosen == 3)
                            {
                                Notifications.SetMessageGen(1, "Sended attack ship in response to your attack");
                            }

                        }
                        ApreferTo_O = 0;
                    }
                    else if (ApreferTo_O == 2 && OA_A_Cargo == 0)
                    {
                        int Ach4 = Random.Range(0, 101);
                        if (Ach4 >= 0 && Ach4 <= 50 && Resou_A >= BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3])
                        {
                            Resou_A -= (BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3]);
                            SpawnUnitMAIN(true, 1, 3);
                            if (SideChosen == 3)
                            {
                                Notifications.SetMessageGen(1, "Send cargo ship back as a thanks");
                            }

                        }
                        ApreferTo_O = 0;
                    }
                }
                if (SideChosen != 2)
                {
                    if (HpreferTo_A == 1)
                    {
                        // Race 2 answers an attack flag on a 31-in-101 roll (0..30) and a cargo
                        // flag on a 71-in-101 roll (0..70).
                        int Hch = Random.Range(0, 101);
                        if (Hch >= 0 && Hch <= 30 && Resou_H >= BasicShipValue * TechRes_H[0] * TechRes_H[1])
                        {
                            Resou_H -= (BasicShipValue * TechRes_H[0] * TechRes_H[1]);
                            SpawnUnitMAIN(false, 2, 1);
                            if (SideChosen == 1)
                            {
                                Notifications.SetMessageGen(2, "Sended attack ship in response to your attack");
                            }

                        }
                        HpreferTo_A = 0;
                    }
                    else if (HpreferTo_A == 2 && AH_H_Cargo == 0)
                    {
                        int Hch2 = Random.Range(0, 101);
                        if (Hch2 >= 0 && Hch2 <= 70 && Resou_H >= BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3])
                        {
                            Resou_H -= (BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3]);
                            SpawnUnitMAIN(true, 2, 1);
                            if (SideChosen == 1)
                            {
                                Notifications.SetMessageGen(2, "Send cargo ship back as a thanks");
                            }

                        }
                        HpreferTo_A = 0;
                    }
                    if (HpreferTo_O == 1)
                    {
                        int Hch3 = Random.Range(0, 101);
                        if (Hch3 >= 0 && Hch3 <= 30 && Resou_H >= BasicShipValue * TechRes_H[0] * TechRes_H[1])
                        {
                            Resou_H -= (BasicShipValue * TechRes_H[0] * TechRes_H[1]);
                            SpawnUnitMAIN(false, 2, 3);
                            if (SideChosen == 3)
                            {
                                Notifications.SetMessageGen(2, "Sended attack ship in response to your attack");
                            }

                        }
                        HpreferTo_O = 0;
                    }
                    else if (HpreferTo_O == 2 && HO_H_Cargo == 0)
                    {
                        int Hch4 = Random.Range(0, 101);
                        if (Hch4 >= 0 && Hch4 <= 70 && Resou_H >= BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3])
                        {
                            Resou_H -= (BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3]);
                            SpawnUnitMAIN(true, 2, 3);
                            if (SideChosen == 3)
                            {
                                Notifications.SetMessageGen(2, "Send cargo ship back as a thanks");
                            }


                        }
                        HpreferTo_O = 0;
                    }
                }
                if (SideChosen != 3)
                {
                    if (OpreferTo_H == 1)
                    {
                        // Race 3 uses the opposite odds to race 2: 71 in 101 for an attack reply
                        // and 31 in 101 for a cargo reply.
                        int Och = Random.Range(0, 101);
                        if (Och >= 0 && Och <= 70 && Resou_O >= BasicShipValue * TechRes_O[0] * TechRes_O[1])
                        {
                            Resou_O -= (BasicShipValue * TechRes_O[0] * TechRes_O[1]);
                            SpawnUnitMAIN(false, 3, 2);
                            if (SideChosen == 2)
                            {
                                Notifications.SetMessageGen(3, "Sended attack ship in response to your attack");
                            }
                        }
                        OpreferTo_H = 0;
                    }
                    else if (OpreferTo_H == 2 && HO_O_Cargo == 0)
                    {
                        int Och2 = Random.Range(0, 101);
                        if (Och2 >= 0 && Och2 <= 30 && Resou_O >= BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3])
                        {
                            Resou_O -= (BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3]);
                            SpawnUnitMAIN(true, 3, 2);
                            if (SideChosen == 2)
                            {
                                Notifications.SetMessageGen(3, "Send cargo ship back as a thanks");
                            }

                        }
                        OpreferTo_H = 0;
                    }
                    if (OpreferTo_A == 1)
                    {
                        int Och3 = Random.Range(0, 101);
                        if (Och3 >= 0 && Och3 <= 70 && Resou_O >= BasicShipValue * TechRes_O[0] * TechRes_O[1])
                        {
                            Resou_O -= (BasicShipValue * TechRes_O[0] * TechRes_O[1]);
                            SpawnUnitMAIN(false, 3, 1);
                            if (SideChosen == 1)
                            {
                                Notifications.SetMessageGen(3, "Sended attack ship in response to your attack");
                            }

                        }
                        OpreferTo_A = 0;
                    }
                    else if (OpreferTo_A == 2 && OA_O_Cargo == 0)
                    {
                        int Och4 = Random.Range(0, 101);
                        if (Och4 >= 0 && Och4 <= 30 && Resou_O >= BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3])
                        {
                            Resou_O -= (BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3]);
                            SpawnUnitMAIN(true, 3, 1);
                            if (SideChosen == 1)
                            {
                                Notifications.SetMessageGen(3, "Send cargo ship back as a thanks");
                            }

                        }
                        OpreferTo_A = 0;
                    }
                }
            }

            // Inside this tick the order is pair balancing, then houses and mines, then research.
            // Each step skips the player's race.
            if (EVERY5sTIMER > 5.0f)
            {
                // Each pair is checked once per tick, and at most one ship is sent per pair. If
                // AH_A_Ship = 3 and AH_H_Ship = 1, then 3 > 2, so race 2 sends to race 1. If both
                // are 1, then 1 < 2 with AH_H_Ship nonzero, so race 1 sends to race 2. If they are
                // 2 and 1, neither branch fits.
                EVERY5sTIMER = 0.0f;

                //Counter-counter attack 
                if (AH_A_Ship > AH_H_Ship + 1 && AH_A_Ship != 0 && SideChosen != 2)
                {
                    if (Resou_H >= BasicShipValue * TechRes_H[0] * TechRes_H[1])
                    {
                        Resou_H -= (BasicShipValue * TechRes_H[0] * TechRes_H[1]);
                        SpawnUnitMAIN(false, 2, 1);
                        if (SideChosen == 1)
                        {
                            Notifications.SetMessageGen(2, "Strengthened the front");
                        }
                    }
                }
                else if (AH_A_Ship < AH_H_Ship + 1 && AH_H_Ship != 0 && SideChosen != 1)
                {
                    if (Resou_A >= BasicShipValue * TechRes_A[0] * TechRes_A[1])
                    {
                        Resou_A -= (BasicShipValue * TechRes_A[0] * TechRes_A[1]);
                        SpawnUnitMAIN(false, 1, 2);
                        if (SideChosen == 2)
                        {
                            Notifications.SetMessageGen(1, "Strengthened the front");
                        }
                    }
                }
                // Here the offsets sit on both sides. If HO_H_Ship = 1 and HO_O_Ship = 0, then 2 >
                // -1, so race 3 sends to race 2. The else branch needs HO_O_Ship to lead by more
                // than two: 0 and 3 give 1 < 2, so race 2 sends to race 3.
                if (HO_H_Ship + 1 > HO_O_Ship - 1 && HO_H_Ship != 0 && SideChosen != 3)
                {
                    if (Resou_O >= BasicShipValue * TechRes_O[0] * TechRes_O[1])
                    {
                        Resou_O -= (BasicShipValue * TechRes_O[0] * TechRes_O[1]);
                        SpawnUnitMAIN(false, 3, 2);
                        if (SideChosen == 2)
                        {
                            Notifications.SetMessageGen(3, "Strengthened the front");
                        }
                    }
                }
                else if (HO_H_Ship + 1 < HO_O_Ship - 1 && HO_O_Ship != 0 && SideChosen != 2)
                {
                    if (Resou_H >= BasicShipValue * TechRes_H[0] * TechRes_H[1])
                    {
                        Resou_H -= (BasicShipValue * TechRes_H[0] * TechRes_H[1]);
                        SpawnUnitMAIN(false, 2, 3);
                        if (SideChosen == 3)
                        {
                            Notifications.SetMessageGen(2, "Strengthened the front");
                        }
                    }
                }
                // If OA_A_Ship and OA_O_Ship are both 1, then 2 > 1, so race 3 sends to race 1. If
                // they are 0 and 2, then 1 < 2, so race 1 sends to race 3. When OA_A_Ship + 1
                // equals OA_O_Ship, neither branch fits.
                if (OA_A_Ship + 1 > OA_O_Ship && OA_A_Ship != 0 && SideChosen != 3)
                {
                    if (Resou_O >= BasicShipValue * TechRes_O[0] * TechRes_O[1])
                    {
                        Resou_O -= (BasicShipValue * TechRes_O[0] * TechRes_O[1]);
                        SpawnUnitMAIN(false, 3, 1);
                        if (SideChosen == 1)
                        {
                            Notifications.SetMessageGen(3, "Strengthened the front");
                        }
                    }
                }
                else if (OA_A_Ship + 1 < OA_O_Ship && OA_O_Ship != 0 && SideChosen != 1)
                {
                    if (Resou_A >= BasicShipValue * TechRes_A[0] * TechRes_A[1])
                    {
                        Resou_A -= (BasicShipValue * TechRes_A[0] * TechRes_A[1]);
                        SpawnUnitMAIN(false, 1, 3);
                        if (SideChosen == 3)
                        {
                            Notifications.SetMessageGen(1, "Strengthened the front");
                        }
                    }
                }

                if (SideChosen != 1)
                {
                    // AI races first catch up in houses to whichever rival has more. When already
                    // level, a 35% roll decides whether to build. Mathf.Pow returns a float that
                    // the check casts to long. Example: 50^3 = 125000. From 50^6 on the price is
                    // past int range, so no stock can pay it and deep levels stop there.
                    if (Popul_HOUSE_A < Popul_HOUSE_H)
                    {
                        if (Resou_A >= (long)Mathf.Pow(BasicHouseValue, Popul_HOUSE_A))
                        {
                            Resou_A -= (int)Mathf.Pow(BasicHouseValue, Popul_HOUSE_A);
                            Popul_HOUSE_A++;
                        }
                    }
                    else if (Popul_HOUSE_A < Popul_HOUSE_O)
                    {
                        if (Resou_A >= (long)Mathf.Pow(BasicHouseValue, Popul_HOUSE_A))
                        {
                            Resou_A -= (int)Mathf.Pow(BasicHouseValue, Popul_HOUSE_A);
                            Popul_HOUSE_A++;
                        }
                    }
                    else
                    {
                        int ran = Random.Range(0, 100);
                        if (ran < 35 && Resou_A >= (long)Mathf.Pow(BasicHouseValue, Popul_HOUSE_A))
                        {
                            Resou_A -= (int)Mathf.Pow(BasicHouseValue, Popul_HOUSE_A);
                            Popul_HOUSE_A++;
                        }
                    }


                    // Mines follow the same catch-up rule, priced as BasicMineValue raised to the
                    // current mine count. At BasicMineValue 2, a mine at level 3 costs 8.
                    if (Resou_MINE_A < Resou_MINE_H)
                    {
                        if (Resou_A >= (long)Mathf.Pow(BasicMineValue, Resou_MINE_A))
                        {
                            Resou_A -= (int)Mathf.Pow(BasicMineValue, Resou_MINE_A);
                            Resou_MINE_A++;
                        }
                    }
                    else if (Resou_MINE_A < Resou_MINE_O)
                    {
                        if (Resou_A >= (long)Mathf.Pow(BasicMineValue, Resou_MINE_A))
                        {
                            Resou_A -= (int)Mathf.Pow(BasicMineValue, Resou_MINE_A);
                            Resou_MINE_A++;
                        }
                    }
                    else
                    {
                        int ran = Random.Range(0, 100);
                        if (ran < 35 && Resou_A >= (long)Mathf.Pow(BasicMineValue, Resou_MINE_A))
                        {
                            Resou_A -= (int)Mathf.Pow(BasicMineValue, Resou_MINE_A);
                            Resou_MINE_A++;
                        }
                    }
                }
                // Race 2 applies the same house and mine rules, catching up to race 1 first and
                // then to race 3.
                if (SideChosen != 2)
                {
                    if (Popul_HOUSE_H < Popul_HOUSE_A)
                    {
                        if (Resou_H >= (long)Mathf.Pow(BasicHouseValue, Popul_HOUSE_H))
                        {
                            Resou_H -= (int)Mathf.Pow(BasicHouseValue, Popul_HOUSE_H);
                            Popul_HOUSE_H++;
                        }
                    }
                    else if (Popul_HOUSE_H < Popul_HOUSE_O)
                    {
                        if (Resou_H >= (long)Mathf.Pow(BasicHouseValue, Popul_HOUSE_H))
                        {
                            Resou_H -= (int)Mathf.Pow(BasicHouseValue, Popul_HOUSE_H);
                            Popul_HOUSE_H++;
                        }
                    }
                    else
                    {
                        int ran = Random.Range(0, 100);
                        if (ran < 35 && Resou_H >= (long)Mathf.Pow(BasicHouseValue, Popul_HOUSE_H))
                        {
                            Resou_H -= (int)Mathf.Pow(BasicHouseValue, Popul_HOUSE_H);
                            Popul_HOUSE_H++;
                        }
                    }


                    if (Resou_MINE_H < Resou_MINE_A)
                    {
                        if (Resou_H >= (long)Mathf.Pow(BasicMineValue, Resou_MINE_H))
                        {
                            Resou_H -= (int)Mathf.Pow(BasicMineValue, Resou_MINE_H);
                            Resou_MINE_H++;
                        }
                    }
                    else if (Resou_MINE_H < Resou_MINE_O)
                    {
                        if (Resou_H >= (long)Mathf.Pow(BasicMineValue, Resou_MINE_H))
                        {
                            Resou_H -= (int)Mathf.Pow(BasicMineValue, Resou_MINE_H);
                            Resou_MINE_H++;
                        }
                    }
                    else
                    {
                        int ran = Random.Range(0, 100);
                        if (ran < 35 && Resou_H >= (long)Mathf.Pow(BasicMineValue, Resou_MINE_H))
                        {
                            Resou_H -= (int)Mathf.Pow(BasicMineValue, Resou_MINE_H);
                            Resou_MINE_H++;
                        }
                    }
                }
                // Race 3 applies the same rules, catching up to race 1 first and then to race 2.
                if (SideChosen != 3)
                {
                    if (Popul_HOUSE_O < Popul_HOUSE_A)
                    {
                        if (Resou_O >= (long)Mathf.Pow(BasicHouseValue, Popul_HOUSE_O))
                        {
                            Resou_O -= (int)Mathf.Pow(BasicHouseValue, Popul_HOUSE_O);
                            Popul_HOUSE_O++;
                        }
                    }
                    else if (Popul_HOUSE_O < Popul_HOUSE_H)
                    {
                        if (Resou_O >= (long)Mathf.Pow(BasicHouseValue, Popul_HOUSE_O))
                        {
                            Resou_O -= (int)Mathf.Pow(BasicHouseValue, Popul_HOUSE_O);
                            Popul_HOUSE_O++;
                        }
                    }
                    else
                    {
                        int ran = Random.Range(0, 100);
                        if (ran < 35 && Resou_O >= (long)Mathf.Pow(BasicHouseValue, Popul_HOUSE_O))
                        {
                            Resou_O -= (int)Mathf.Pow(BasicHouseValue, Popul_HOUSE_O);
                            Popul_HOUSE_O++;
                        }
                    }


                    if (Resou_MINE_O < Resou_MINE_A)
                    {
                        if (Resou_O >= (long)Mathf.Pow(BasicMineValue, Resou_MINE_O))
                        {
                            Resou_O -= (int)Mathf.Pow(BasicMineValue, Resou_MINE_O);
                            Resou_MINE_O++;
                        }
                    }
                    else if (Resou_MINE_O < Resou_MINE_H)
                    {
                        if (Resou_O >= (long)Mathf.Pow(BasicMineValue, Resou_MINE_O))
                        {
                            Resou_O -= (int)Mathf.Pow(BasicMineValue, Resou_MINE_O);
                            Resou_MINE_O++;
                        }
                    }
                    else
                    {
                        int ran = Random.Range(0, 100);
                        if (ran < 35 && Resou_O >= (long)Mathf.Pow(BasicMineValue, Resou_MINE_O))
                        {
                            Resou_O -= (int)Mathf.Pow(BasicMineValue, Resou_MINE_O);
                            Resou_MINE_O++;
                        }
                    }
                }

                // TechAwant picks race 1's tech index, eight values each: 1..8 gives index 0,
                // 9..16 index 1, 17..24 index 2 and 25..32 index 3. An index already at 4 fails
                // its test and the chain moves to the next one, so a want of 5 with index 0 maxed
                // upgrades index 1. An upgrade needs one research point and TechResCOST[level -
                // 1], so level 1 costs 6000. If the chosen index is unaffordable, no other index
                // is tried.
                if (SideChosen != 1)
                {
                    if (TechAwant <= 8 && TechRes_A[0] != 4)
                    {
                        if (1 <= Research_A && Resou_A >= TechResCOST[TechRes_A[0] - 1])
                        {
                            int AccidentRes;
                            // Each upgrade removes a quarter of the population times a roll of
                            // 1..4, since Random.Range(0, 4) gives 0..3 before the + 1. With 1000
                            // people and a roll of 3, 250 * 3 = 750 are lost, and a roll of 4
                            // removes all 1000. The message is sent even when the count is 0.
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_A/4)*AccidentRes;
                            Popul_A -= AccidentRes;
                            Resou_A -= TechResCOST[TechRes_A[0] - 1];
                            Research_A--;
                            TechRes_A[0]++;
                            Notifications.SetMessageGen(1, "Accident during research. Casualties: "+AccidentRes);
                        }
                    }
                    else if (TechAwant <= 16 && TechRes_A[1] != 4)
                    {
                        if (1 <= Research_A && Resou_A >= TechResCOST[TechRes_A[1] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_A / 4) * AccidentRes;
                            Popul_A -= AccidentRes;
                            Resou_A -= TechResCOST[TechRes_A[1] - 1];
                            Research_A--;
                            TechRes_A[1]++;
                            Notifications.SetMessageGen(1, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                    else if (TechAwant <= 24 && TechRes_A[2] != 4)
                    {
                        if (1 <= Research_A && Resou_A >= TechResCOST[TechRes_A[2] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_A / 4) * AccidentRes;
                            Popul_A -= AccidentRes;
                            Resou_A -= TechResCOST[TechRes_A[2] - 1];
                            Research_A--;
                            TechRes_A[2]++;
                            Notifications.SetMessageGen(1, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                    else if (TechAwant <= 32 && TechRes_A[3] != 4)
                    {
                        if (1 <= Research_A && Resou_A >= TechResCOST[TechRes_A[3] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_A / 4) * AccidentRes;
                            Popul_A -= AccidentRes;
                            Resou_A -= TechResCOST[TechRes_A[3] - 1];
                            Research_A--;
                            TechRes_A[3]++;
                            Notifications.SetMessageGen(1, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                }
                if (SideChosen != 2)
                {
                    // Race 2 weights the want differently: 1..5 gives index 0, 6..10 index 1,
                    // 11..21 index 2 and 22..32 index 3. That is 5, 5, 11 and 11 of the 32 values.
                    if (TechHwant <= 5 && TechRes_H[0] != 4)
                    {
                        if (1 <= Research_H && Resou_H >= TechResCOST[TechRes_H[0] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_H / 4) * AccidentRes;
                            Popul_H -= AccidentRes;
                            Resou_H -= TechResCOST[TechRes_H[0] - 1];
                            Research_H--;
                            TechRes_H[0]++;
                            Notifications.SetMessageGen(2, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                    else if (TechHwant <= 10 && TechRes_H[1] != 4)
                    {
                        if (1 <= Research_H && Resou_H >= TechResCOST[TechRes_H[1] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_H / 4) * AccidentRes;
                            Popul_H -= AccidentRes;
                            Resou_H -= TechResCOST[TechRes_H[1] - 1];
                            Research_H--;
                            TechRes_H[1]++;
                            Notifications.SetMessageGen(2, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                    else if (TechHwant <= 21 && TechRes_H[2] != 4)
                    {
                        if (1 <= Research_H && Resou_H >= TechResCOST[TechRes_H[2] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_H / 4) * AccidentRes;
                            Popul_H -= AccidentRes;
                            Resou_H -= TechResCOST[TechRes_H[2] - 1];
                            Research_H--;
                            TechRes_H[2]++;
                            Notifications.SetMessageGen(2, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                    else if (TechHwant <= 32 && TechRes_H[3] != 4)
                    {
                        if (1 <= Research_H && Resou_H >= TechResCOST[TechRes_H[3] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_H / 4) * AccidentRes;
                            Popul_H -= AccidentRes;
                            Resou_H -= TechResCOST[TechRes_H[3] - 1];
                            Research_H--;
                            TechRes_H[3]++;
                            Notifications.SetMessageGen(2, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                }
                if (SideChosen != 3)
                {
                    // Race 3 uses 1..11 for index 0, 12..22 for index 1, 23..27 for index 2 and
                    // 28..32 for index 3.
                    if (TechOwant <= 11 && TechRes_O[0] != 4)
                    {
                        if (1 <= Research_O && Resou_O >= TechResCOST[TechRes_O[0] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_O / 4) * AccidentRes;
                            Popul_O -= AccidentRes;
                            Resou_O -= TechResCOST[TechRes_O[0] - 1];
                            Research_O--;
                            TechRes_O[0]++;
                            Notifications.SetMessageGen(3, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                    else if (TechOwant <= 22 && TechRes_O[1] != 4)
                    {
                        if (1 <= Research_O && Resou_O >= TechResCOST[TechRes_O[1] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_O / 4) * AccidentRes;
                            Popul_O -= AccidentRes;
                            Resou_O -= TechResCOST[TechRes_O[1] - 1];
                            Research_O--;
                            TechRes_O[1]++;
                            Notifications.SetMessageGen(3, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                    else if (TechOwant <= 27 && TechRes_O[2] != 4)
                    {
                        if (1 <= Research_O && Resou_O >= TechResCOST[TechRes_O[2] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_O / 4) * AccidentRes;
                            Popul_O -= AccidentRes;
                            Resou_O -= TechResCOST[TechRes_O[2] - 1];
                            Research_O--;
                            TechRes_O[2]++;
                            Notifications.SetMessageGen(3, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                    else if (TechOwant <= 32 && TechRes_O[3] != 4)
                    {
                        if (1 <= Research_O && Resou_O >= TechResCOST[TechRes_O[3] - 1])
                        {
                            int AccidentRes;
                            AccidentRes = Random.Range(0, 4) + 1;
                            AccidentRes = (Popul_O / 4) * AccidentRes;
                            Popul_O -= AccidentRes;
                            Resou_O -= TechResCOST[TechRes_O[3] - 1];
                            Research_O--;
                            TechRes_O[3]++;
                            Notifications.SetMessageGen(3, "Accident during research. Casualties: " + AccidentRes);
                        }
                    }
                }
            }

            if (EVERY60sTIMER > 60.0f)
            {
                // Each minute this raises the supernova odds, lets each AI race try one ship
                // toward each rival, adds research points and rolls new tech wants.
                EVERY60sTIMER = 0.0f;
                MoreSupNovaChance +=1;

                //Cargo ships first cuz cargo ship deon't take higher technologies into accound
                if (SideChosen != 1)
                {
                    //Cargo
                    float s = Random.Range(0f, 101f + Agress_A_H / 3f);
                    // Float Random.Range includes both ends. With Agress_A_H at 60 the roll spans
                    // 0..121: 0..60 tries a cargo ship, sent only if affordable, 60..100 tries an
                    // attack ship, and above 100 nothing happens. A higher value therefore widens
                    // the cargo band at the attack band's expense.
                    if (s >= 0 && s <= Agress_A_H)
                    {
                        if (Resou_A >= BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3])
                        {
                            Resou_A -= (BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3]);
                            SpawnUnitMAIN(true, 1, 2);
                            if (SideChosen == 2)
                            {
                                Notifications.SetMessageGen(1, "Sended cargo ship towards you");
                            }

                        }
                    }
                    //Attacker
                    else if (s >= Agress_A_H && s <= 100 && Resou_A >= BasicShipValue * TechRes_A[0] * TechRes_A[1])
                    { 
                        Resou_A -= (BasicShipValue * TechRes_A[0] * TechRes_A[1]);
                        SpawnUnitMAIN(false, 1, 2);
                        if (SideChosen == 2)
                        {
                            Notifications.SetMessageGen(1, "Sended attack ship towards you");
                        }

                    }

                    //Offset after ATTACK!
                    s = Random.Range(0f, 101f + Agress_O_A / 3f);
                    // Race 1's second roll, toward race 3, uses Agress_O_A in the same way.
                    if (s >= 0 && s <= Agress_O_A)
                    {
                        if (Resou_A >= BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3])
                        {
                            Resou_A -= (BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3]);
                            SpawnUnitMAIN(true, 1, 3);
                            if (SideChosen == 3)
                            {
                                Notifications.SetMessageGen(1, "Sended cargo ship towards you");
                            }

                        }
                    }
                    else if (s >= Agress_O_A && s <= 100 && Resou_A >= BasicShipValue * TechRes_A[0] * TechRes_A[1])
                    {
                        Resou_A -= (BasicShipValue * TechRes_A[0] * TechRes_A[1]);
                        SpawnUnitMAIN(false, 1, 3);
                        if (SideChosen == 3)
                        {
                            Notifications.SetMessageGen(1, "Sended attack ship towards you");
                        }

                    }
                }
                if (SideChosen != 2)
                {
                    //H from A==============================
                    //Cargo
                    float t = Random.Range(-20f, 101f + Agress_A_H / 3f);
                    // Race 2's roll starts at -20, which widens the cargo band by 20. With
                    // Agress_A_H at 60, the span -20..121 gives cargo for 80 of 141 units, attack
                    // for 40 and nothing for 21.
                    if (t >= -20 && t <= Agress_A_H)
                    {
                        if (Resou_H >= BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3])
                        {
                            Resou_H -= (BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3]);
                            SpawnUnitMAIN(true, 2, 1);
                            if (SideChosen == 1)
                            {
                                Notifications.SetMessageGen(2, "Sended cargo ship towards you");
                            }

                        }
                    }
                    //Attacker
                    else if (t >= Agress_A_H && t <= 100 && Resou_H >= BasicShipValue * TechRes_H[0] * TechRes_H[1])
                    {
                        Resou_H -= (BasicShipValue * TechRes_H[0] * TechRes_H[1]);
                        SpawnUnitMAIN(false, 2, 1);
                        if (SideChosen == 1)
                        {
                            Notifications.SetMessageGen(2, "Sended attack ship towards you");
                        }

                    }

                    //Offset after attack
                    t = Random.Range(-20f, 101f + Agress_H_O / 3f);
                    // Toward race 3, race 2 uses the same shape with Agress_H_O.
                    if (t >= -20 && t <= Agress_H_O)
                    {
                        if (Resou_H >= BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3])
                        {
                            Resou_H -= (BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3]);
                            SpawnUnitMAIN(true, 2, 3);
                            if (SideChosen == 3)
                            {
                                Notifications.SetMessageGen(2, "Sended cargo ship towards you");
                            }

                        }
                    }
                    else if (t >= Agress_H_O && t <= 100 && Resou_H >= BasicShipValue * TechRes_H[0] * TechRes_H[1])
                    {
                        Resou_H -= (BasicShipValue * TechRes_H[0] * TechRes_H[1]);
                        SpawnUnitMAIN(false, 2, 3);
                        if (SideChosen == 3)
                        {
                            Notifications.SetMessageGen(2, "Sended attack ship towards you");
                        }
                    }
                }
                if (SideChosen != 3)
                {
                    //O from A===========================
                    //Cargo
                    float r = Random.Range(-(Agress_O_A / 3f), 126f);
                    // Race 3's roll starts below zero by a third of the value and tops out at 126,
                    // and negative results send nothing. With Agress_O_A at 40, the span
                    // -13.3..126 gives nothing for 13.3 units, cargo for 40 and attack for 86.
                    if (r >= 0 && r <= Agress_O_A)
                    {
                        if (Resou_O >= BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3])
                        {
                            Resou_O -= (BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3]);
                            SpawnUnitMAIN(true, 3, 1);
                            if (SideChosen == 1)
                            {
                                Notifications.SetMessageGen(3, "Sended cargo ship towards you");
                            }

                        }
                    }
                    else if (r >= Agress_O_A && r <= 126f && Resou_O >= BasicShipValue * TechRes_O[0] * TechRes_O[1])
                    {
                        Resou_O -= (BasicShipValue * TechRes_O[0] * TechRes_O[1]);
                        SpawnUnitMAIN(false, 3, 1);
                        if (SideChosen == 1)
                        {
                            Notifications.SetMessageGen(3, "Sended attack ship towards you");
                        }

                    }

                    //Offset after attack
                    r = Random.Range(-(Agress_H_O / 3f), 121f);
                    // Toward race 2 the top is 121 and the value is Agress_H_O. At 50, the span
                    // -16.7..121 gives nothing for 16.7 units, cargo for 50 and attack for 71.
                    if (r >= 0 && r <= Agress_H_O)
                    {
                        if (Resou_O >= BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3])
                        {
                            Resou_O -= (BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3]);
                            SpawnUnitMAIN(true, 3, 2);
                            if (SideChosen == 2)
                            {
                                Notifications.SetMessageGen(3, "Sended cargo ship towards you");
                            }

                        }
                    }
                    else if (r >= Agress_H_O && r <= 121f && Resou_O >= BasicShipValue * TechRes_O[0] * TechRes_O[1])
                    {
                        Resou_O -= (BasicShipValue * TechRes_O[0] * TechRes_O[1]);
                        SpawnUnitMAIN(false, 3, 2);
                        if (SideChosen == 2)
                        {
                            Notifications.SetMessageGen(3, "Sended attack ship towards you");
                        }

                    }
                }


                // Points accrue for all three races each minute, including the player's. The AI
                // research step spends one per upgrade.
                Research_A++;
                Research_H++;
                Research_O++;

                if (SideChosen != 1)
                {
                    // Random.Range(0, 32) + 1 gives 1..32. The player's race keeps its want
                    // unchanged.
                    TechAwant = Random.Range(0, 32) + 1;
                }
                if (SideChosen != 2)
                {
                    TechHwant = Random.Range(0, 32) + 1;
                }
                if(SideChosen != 3)
                {
                    TechOwant = Random.Range(0, 32) + 1;
                }
            }

            // Clamping comes after all ticks, so populations pushed past the top by growth end the
            // frame within 0..100000.
            Popul_A = Mathf.Clamp(Popul_A, 0, 100000);
            Popul_H = Mathf.Clamp(Popul_H, 0, 100000);
            Popul_O = Mathf.Clamp(Popul_O, 0, 100000);

            Agress_A_H = Mathf.Clamp(Agress_A_H, 0.0f, 100.0f);
            Agress_H_O = Mathf.Clamp(Agress_H_O, 0.0f, 100.0f);
            Agress_O_A = Mathf.Clamp(Agress_O_A, 0.0f, 100.0f);

            // The int cast and integer division keep whole numbers only: 59.7 gives 597 / 10 = 59.
            // Because this runs on every frame, fractions are gone by frame end, which keeps the
            // exact 0 and 100 tests in the ending checks reachable.
            Agress_A_H = (int)(Agress_A_H * 10) / 10;
            Agress_H_O = (int)(Agress_H_O * 10) / 10;
            Agress_O_A = (int)(Agress_O_A * 10) / 10;

            AgressH_A.text = Agress_A_H + "%";
            AgressH_O.text = Agress_H_O + "%";
            AgressO_A.text = Agress_O_A + "%";
            // Only the player's own race is shown in these two labels.
            if (SideChosen == 1)
            {
                YourPop.text = string.Empty+Popul_A;
                YourRes.text = string.Empty + Resou_A;
            }
            if (SideChosen == 2)
            {
                YourPop.text = string.Empty + Popul_H;
                YourRes.text = string.Empty + Resou_H;
            }
            if (SideChosen == 3)
            {
                YourPop.text = string.Empty + Popul_O;
                YourRes.text = string.Empty + Resou_O;
            }
        }
    }
    /// <summary>
    /// Creates one ship for Race 1..3 at that race's planet and gives Goal to its ShipAttacker or
    /// CargoShip as MainGoalNum, with Cargo choosing the prefab. A Race outside 1..3 creates
    /// nothing, and Goal is passed through unchecked. This method charges nothing, so each caller
    /// subtracts the price first.
    /// </summary>
    public void SpawnUnitMAIN(bool Cargo, int Race, int Goal)
    {
        if (Race == 1)
        {
            if (!Cargo)
            {
                GameObject ship;
                // Height is fixed at 1 whatever the planet's y. Ships start unrotated and become
                // children of this object's parent, not of the planet.
                ship = Instantiate(ShipA, new Vector3(PlanetA.position.x, 1, PlanetA.position.z), Quaternion.identity, transform.parent);
                ship.transform.GetComponent<ShipAttacker>().MainGoalNum = Goal;
            }
            else
            {
                GameObject ship;
                ship = Instantiate(ShipCargoA, new Vector3(PlanetA.position.x, 1, PlanetA.position.z), Quaternion.identity, transform.parent);
                ship.transform.GetComponent<CargoShip>().MainGoalNum = Goal;
            }
        }
        if (Race == 2)
        {
            if (!Cargo)
            {
                GameObject ship;
                ship = Instantiate(ShipH, new Vector3(PlanetH.position.x, 1, PlanetH.position.z), Quaternion.identity, transform.parent);
                ship.transform.GetComponent<ShipAttacker>().MainGoalNum = Goal;
            }
            else
            {
                GameObject ship;
                ship = Instantiate(ShipCargoH, new Vector3(PlanetH.position.x, 1, PlanetH.position.z), Quaternion.identity, transform.parent);
                ship.transform.GetComponent<CargoShip>().MainGoalNum = Goal;
            }
        }
        if (Race == 3)
        {
            if (!Cargo)
            {
                GameObject ship;
                ship = Instantiate(ShipO, new Vector3(PlanetO.position.x, 1, PlanetO.position.z), Quaternion.identity, transform.parent);
                ship.transform.GetComponent<ShipAttacker>().MainGoalNum = Goal;
            }
            else
            {
                GameObject ship;
                ship = Instantiate(ShipCargoO, new Vector3(PlanetO.position.x, 1, PlanetO.position.z), Quaternion.identity, transform.parent);
                ship.transform.GetComponent<CargoShip>().MainGoalNum = Goal;
            }
        }
    }
    /// <summary>
    /// This is a player button that sends an attack ship from the player's race to the race
    /// numbered one lower, wrapping 1 to 3. The price matches the AI's. With no side chosen or too
    /// few resources, nothing happens beyond the log line. The notification is tagged with the
    /// target's number, while the AI blocks tag theirs with the sender's.
    /// </summary>
    public void BuyAttack1()
    {
        Debug.Log("Buy Attack 1");
        if (SideChosen == 1)
        {
            if (Resou_A >= BasicShipValue * TechRes_A[0] * TechRes_A[1])
            {
                Resou_A -= (BasicShipValue * TechRes_A[0] * TechRes_A[1]);
                SpawnUnitMAIN(false, 1, 3);
                Notifications.SetMessageGen(3, "You sended Attack ship ");
            }
        }
        else if (SideChosen == 2)
        {
            if (Resou_H >= BasicShipValue * TechRes_H[0] * TechRes_H[1])
            {
                Resou_H -= (BasicShipValue * TechRes_H[0] * TechRes_H[1]);
                SpawnUnitMAIN(false, 2, 1);
                Notifications.SetMessageGen(1, "You sended Attack ship ");
            }
        }
        else if (SideChosen == 3)
        {
            if (Resou_O >= BasicShipValue * TechRes_O[0] * TechRes_O[1])
            {
                Resou_O -= (BasicShipValue * TechRes_O[0] * TechRes_O[1]);
                SpawnUnitMAIN(false, 3, 2);
                Notifications.SetMessageGen(2, "You sended Attack ship ");
            }
        }

    }
    /// <summary>
    /// Works like BuyAttack1, but targets the race numbered one higher, wrapping 3 to 1.
    /// </summary>
    public void BuyAttack2()
    {
        Debug.Log("Buy Attack 2");
        if (SideChosen == 1)
        {
            if (Resou_A >= BasicShipValue * TechRes_A[0] * TechRes_A[1])
            {
                Resou_A -= (BasicShipValue * TechRes_A[0] * TechRes_A[1]);
                SpawnUnitMAIN(false, 1, 2);
                Notifications.SetMessageGen(2, "You sended Attack ship ");
            }
        }
        else if (SideChosen == 2)
        {
            if (Resou_H >= BasicShipValue * TechRes_H[0] * TechRes_H[1])
            {
                Resou_H -= (BasicShipValue * TechRes_H[0] * TechRes_H[1]);
                SpawnUnitMAIN(false, 2, 3);
                Notifications.SetMessageGen(3, "You sended Attack ship ");
            }
        }
        else if (SideChosen == 3)
        {
            if (Resou_O >= BasicShipValue * TechRes_O[0] * TechRes_O[1])
            {
                Resou_O -= (BasicShipValue * TechRes_O[0] * TechRes_O[1]);
                SpawnUnitMAIN(false, 3, 1);
                Notifications.SetMessageGen(1, "You sended Attack ship ");
            }
        }
    }
    /// <summary>
    /// The cargo counterpart of BuyAttack1, with the same targets. The price is (BasicShipValue +
    /// BaseCargo + the race's cargo offset) times its cargo tech level.
    /// </summary>
    public void BuyCargo1()
    {
        Debug.Log("Buy Cargo 1");
        if (SideChosen == 1)
        {
            if (Resou_A >= BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3])
            {
                Resou_A -= (BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3]);
                SpawnUnitMAIN(true, 1, 3);
                Notifications.SetMessageGen(3, "You sended Cargo ship ");
            }
        }
        else if (SideChosen == 2)
        {
            if (Resou_H >= BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3])
            {
                Resou_H -= (BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3]);
                SpawnUnitMAIN(true, 2, 1);
                Notifications.SetMessageGen(1, "You sended Cargo ship ");
            }
        }
        else if (SideChosen == 3)
        {
            if (Resou_O >= BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3])
            {
                Resou_O -= (BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3]);
                SpawnUnitMAIN(true, 3, 2);
                Notifications.SetMessageGen(2, "You sended Cargo ship ");
            }
        }
    }
    /// <summary>
    /// The cargo counterpart of BuyAttack2, with the same targets and the BuyCargo1 price.
    /// </summary>
    public void BuyCargo2()
    {
        Debug.Log("Buy Cargo 2");
        if (SideChosen == 1)
        {
            if (Resou_A >= BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3])
            {
                Resou_A -= (BasicShipValue * TechRes_A[3] + (BaseCargo + CargoRaceBased[0]) * TechRes_A[3]);
                SpawnUnitMAIN(true, 1, 2);
                Notifications.SetMessageGen(2, "You sended Cargo ship ");
            }
        }
        else if (SideChosen == 2)
        {
            if (Resou_H >= BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3])
            {
                Resou_H -= (BasicShipValue * TechRes_H[3] + (BaseCargo + CargoRaceBased[1]) * TechRes_H[3]);
                SpawnUnitMAIN(true, 2, 3);
                Notifications.SetMessageGen(3, "You sended Cargo ship ");
            }
        }
        else if (SideChosen == 3)
        {
            if (Resou_O >= BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3])
            {
                Resou_O -= (BasicShipValue * TechRes_O[3] + (BaseCargo + CargoRaceBased[2]) * TechRes_O[3]);
                SpawnUnitMAIN(true, 3, 1);
                Notifications.SetMessageGen(1, "You sended Cargo ship ");
            }
        }
    }
    /// <summary>
    /// A nonzero side starts Update's timers and removes that race from every AI block. The camera
    /// follows the matching star. A Side outside 1..3 still sets SideChosen and FollowPlanet but
    /// leaves the follow target as it was. Timers and stocks are not reset here, so calling it
    /// again mid-game hands control of a running race straight to the player.
    /// </summary>
    public void ChoseSide(int Side)
    {
        SideChosen = Side;
        if (Side == 1)
        {
            CameraMovement.FollowPlanetPoint = StarA;
        }
        else if(Side == 2){
            CameraMovement.FollowPlanetPoint = StarH;
        }
        else if(Side == 3)
        {
            CameraMovement.FollowPlanetPoint = StarO;
        }
        CameraMovement.FollowPlanet = true;
    }
}
