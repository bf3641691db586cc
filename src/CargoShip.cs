/*
 * Moves a cargo ship toward the planet chosen by MainGoalNum (1 PlanetA, 2 PlanetH, 3 PlanetO) and
 * applies its effects to the shared GameLogic state. The race, 1 to 3, comes from the object's
 * layer, 21 to 23. Update takes fuel from the race's resources every two seconds, counts the ship
 * once on a route counter, finds the goal and steers to it. On death it applies an aggression
 * penalty and removes the ship from the route count. OnCollisionEnter delivers cargo at a foreign
 * planet or takes damage from other races' bullets.
 */
using UnityEngine;

public class CargoShip : MonoBehaviour
{
    /// <summary>
    /// While this is 0, Update skips counting, steering and movement. A value equal to the ship's
    /// own race still finds a goal but changes no route counter.
    /// </summary>
    public int MainGoalNum;
    /// <summary>
    /// Stays 0 if the layer is none of 21, 22 or 23.
    /// </summary>
    int Race;
    Transform Goal;
    bool HaveMainGoal;

    /// <summary>
    /// Damage from other races' bullets lowers this, and at zero or below Update destroys the ship.
    /// </summary>
    float Health = 30;

    /// <summary>
    /// Starts true so the ship moves before the first fuel check, two seconds in.
    /// </summary>
    bool HaveFuel = true;
    /// <summary>
    /// Race of the first bullet that brought Health to zero or below; 0 until then.
    /// </summary>
    int RaceBulletKill;

    /// <summary>
    /// Makes the route counter increment happen once per ship, matched by one decrement on arrival
    /// or death.
    /// </summary>
    bool RouteCounted;
    float FuelTimer;
    // Start is called before the first frame update
    void Start()
    {
        if (transform.gameObject.layer == 21)
        {
            Race = 1;
        }
        if (transform.gameObject.layer == 22)
        {
            Race = 2;
        }
        if (transform.gameObject.layer == 23)
        {
            Race = 3;
        }

        // Turns off collisions globally for three layer pairs, each pairing ship layer 21, 22 or
        // 23 with another layer.
        Physics.IgnoreLayerCollision(17, 23);
        Physics.IgnoreLayerCollision(16, 22);
        Physics.IgnoreLayerCollision(15, 21);
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Arrival is judged by the planet's tag, not by Goal. Only a ship of another race
        // delivers, and a ship touching its own race's planet has no effect.
        if (collision.transform.CompareTag("PlanetA"))
        {
            if (Race == 2)
            {
                // Worked case, race 2 reaching PlanetA: Agress_A_H rises by Prec_CargoCollect
                // times TechRes_H[3], and Resou_A gains (BaseCargo + CargoRaceBased[1]) times the
                // same factor. The player is told only if SideChosen is 1, AH_H_Cargo drops by
                // one, and ApreferTo_H becomes 2. The other five branches follow this pattern with
                // the races involved.
                GameLogic.Agress_A_H += GameLogic.Prec_CargoCollect * GameLogic.TechRes_H[3];
                GameLogic.Resou_A += (GameLogic.BaseCargo + GameLogic.CargoRaceBased[1]) * GameLogic.TechRes_H[3];
                if (GameLogic.SideChosen == 1)
                {
                    Notifications.SetMessageGen(2, "Cargo arrived: " + (GameLogic.BaseCargo + GameLogic.CargoRaceBased[1]) * GameLogic.TechRes_H[3]);
                }
                GameLogic.AH_H_Cargo--;
                GameLogic.ApreferTo_H = 2;
                Destroy(transform.gameObject);
            }
            if (Race == 3)
            {
                GameLogic.Agress_O_A += GameLogic.Prec_CargoCollect * GameLogic.TechRes_O[3];
                GameLogic.Resou_A += (GameLogic.BaseCargo + GameLogic.CargoRaceBased[2]) * GameLogic.TechRes_O[3];
                if (GameLogic.SideChosen == 1)
                {
                    Notifications.SetMessageGen(3, "Cargo arrived: " + (GameLogic.BaseCargo + GameLogic.CargoRaceBased[2]) * GameLogic.TechRes_O[3]);
                }
                GameLogic.OA_O_Cargo--;
                GameLogic.ApreferTo_O = 2;
                Destroy(transform.gameObject);
            }
        }
        else if (collision.transform.CompareTag("PlanetH"))
        {
            if (Race == 1)
            {
                GameLogic.Agress_A_H += GameLogic.Prec_CargoCollect * GameLogic.TechRes_A[3];
                GameLogic.Resou_H += (GameLogic.BaseCargo + GameLogic.CargoRaceBased[0]) * GameLogic.TechRes_A[3];
                if (GameLogic.SideChosen == 2)
                {
                    Notifications.SetMessageGen(1, "Cargo arrived: " + (GameLogic.BaseCargo + GameLogic.CargoRaceBased[0]) * GameLogic.TechRes_A[3]);
                }
                GameLogic.AH_A_Cargo--;
                GameLogic.HpreferTo_A = 2;
                Destroy(transform.gameObject);
            }
            if (Race == 3)
            {
                GameLogic.Agress_H_O += GameLogic.Prec_CargoCollect * GameLogic.TechRes_O[3];
                GameLogic.Resou_H += (GameLogic.BaseCargo + GameLogic.CargoRaceBased[2]) * GameLogic.TechRes_O[3];
                if (GameLogic.SideChosen == 2)
                {
                    Notifications.SetMessageGen(3, "Cargo arrived: " + (GameLogic.BaseCargo + GameLogic.CargoRaceBased[2]) * GameLogic.TechRes_O[3]);
                }
                GameLogic.HO_O_Cargo--;
                GameLogic.HpreferTo_O = 2;
                Destroy(transform.gameObject);
            }
        }
        else if (collision.transform.CompareTag("PlanetO"))
        {
            if (Race == 1)
            {
                GameLogic.Agress_O_A += GameLogic.Prec_CargoCollect * GameLogic.TechRes_A[3];
                GameLogic.Resou_O += (GameLogic.BaseCargo + GameLogic.CargoRaceBased[0]) * GameLogic.TechRes_A[3];
                if (GameLogic.SideChosen == 3)
                {
                    Notifications.SetMessageGen(1, "Cargo arrived: " + (GameLogic.BaseCargo + GameLogic.CargoRaceBased[0]) * GameLogic.TechRes_A[3]);
                }
                GameLogic.OA_A_Cargo--;
                GameLogic.OpreferTo_A = 2;
                Destroy(transform.gameObject);
            }
            if (Race == 2)
            {
                GameLogic.Agress_H_O += GameLogic.Prec_CargoCollect * GameLogic.TechRes_H[3];
                GameLogic.Resou_O += (GameLogic.BaseCargo + GameLogic.CargoRaceBased[1]) * GameLogic.TechRes_H[3];
                if (GameLogic.SideChosen == 3)
                {
                    Notifications.SetMessageGen(2, "Cargo arrived: " + (GameLogic.BaseCargo + GameLogic.CargoRaceBased[1]) * GameLogic.TechRes_H[3]);
                }
                GameLogic.HO_H_Cargo--;
                GameLogic.OpreferTo_H = 2;
                Destroy(transform.gameObject);
            }
        }

        //ATTACKS
        if (collision.transform.CompareTag("BulletA"))
        {
            // Bullets of the ship's own race cause no damage and are left alive.
            if (Race != 1)
            {
                if (Race == 2)
                {
                    // Damage is (BaseAttack + the shooter's AttackRaceBased) times the shooter's
                    // TechRes[0], divided by (BaseDeffence + the target's DeffenceRaceBased). For
                    // example, attack 10, tech 1 and defence 5 give 2 damage, so 30 health lasts
                    // 15 hits.
                    Health -= ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[0]) * GameLogic.TechRes_A[0]) / (GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[1]);
                }
                else if (Race == 3)
                {
                    Health -= ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[0]) * GameLogic.TechRes_A[0]) / (GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[2]);
                }
                // Only the first lethal hit records a killer, so later hits in the same frame do
                // not change who is blamed.
                if (RaceBulletKill == 0 && Health <= 0)
                {
                    RaceBulletKill = 1;
                }

                Destroy(collision.gameObject);
            }
        }
        else if (collision.transform.CompareTag("BulletH"))
        {
            if (Race != 2)
            {
                if (Race == 1)
                {
                    Health -= ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[1]) * GameLogic.TechRes_H[0]) / (GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[0]);
                }
                else if (Race == 3)
                {
                    Health -= ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[1]) * GameLogic.TechRes_H[0]) / (GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[2]);
                }
                if (RaceBulletKill == 0 && Health <= 0)
                {
                    RaceBulletKill = 2;
                }
                Destroy(collision.gameObject);
            }
        }
        else if (collision.transform.CompareTag("BulletO"))
        {
            if (Race != 3)
            {
                if (Race == 2)
                {
                    Health -= ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[2]) * GameLogic.TechRes_O[0]) / (GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[1]);
                }
                else if (Race == 1)
                {
                    Health -= ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[2]) * GameLogic.TechRes_O[0]) / (GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[0]);
                }
                if (RaceBulletKill == 0 && Health <= 0)
                {
                    RaceBulletKill = 3;
                }

                Destroy(collision.gameObject);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // This is scaled time, so fuel checks slow down with the simulation speed and stop at
        // speed 0.
        FuelTimer += Time.deltaTime;
        if (FuelTimer >= 2)
        {
            FuelTimer = 0;
            // Each check costs (TechRes[2] + TechRes[3]) times 500, for example 1000 when both are
            // 1. If the pool cannot cover it, nothing is taken and the ship halts until a later
            // check succeeds.
            if (Race == 1 && GameLogic.Resou_A >= (GameLogic.TechRes_A[2] + GameLogic.TechRes_A[3]) * 500)
            {
                GameLogic.Resou_A -= (GameLogic.TechRes_A[2] + GameLogic.TechRes_A[3]) * 500;
                HaveFuel = true;
            }
            else if (Race == 2 && GameLogic.Resou_H >= (GameLogic.TechRes_H[2] + GameLogic.TechRes_H[3]) * 500)
            {
                GameLogic.Resou_H -= (GameLogic.TechRes_H[2] + GameLogic.TechRes_H[3]) * 500;
                HaveFuel = true;
            }
            else if (Race == 3 && GameLogic.Resou_O >= (GameLogic.TechRes_O[2] + GameLogic.TechRes_O[3]) * 500)
            {
                GameLogic.Resou_O -= (GameLogic.TechRes_O[2] + GameLogic.TechRes_O[3]) * 500;
                HaveFuel = true;
            }
            else
            {
                HaveFuel = false;
            }
        }
        /////////
        if (Health <= 0)
        {
            // The aggression value for the victim's and killer's race pair drops by
            // Prec_ShipDestroy + Prec_CargoDestroy; for example, race 1 killed by race 2 lowers
            // Agress_A_H. A death with no recorded killer skips all three checks.
            if (Race == 1 && RaceBulletKill == 2 || Race == 2 && RaceBulletKill == 1)
            {
                GameLogic.Agress_A_H -= GameLogic.Prec_ShipDestroy + GameLogic.Prec_CargoDestroy;
            }
            if (Race == 2 && RaceBulletKill == 3 || Race == 3 && RaceBulletKill == 2)
            {
                GameLogic.Agress_H_O -= GameLogic.Prec_ShipDestroy + GameLogic.Prec_CargoDestroy;
            }
            if (Race == 1 && RaceBulletKill == 3 || Race == 3 && RaceBulletKill == 1)
            {
                GameLogic.Agress_O_A -= GameLogic.Prec_ShipDestroy + GameLogic.Prec_CargoDestroy;
            }

            // Decrements the same route counter that the block below increments, using the same
            // pairs of race and MainGoalNum.
            if (Race == 1)
            {
                if (MainGoalNum == 2)
                {
                    GameLogic.AH_A_Cargo--;
                }
                else if (MainGoalNum == 3)
                {
                    GameLogic.OA_A_Cargo--;
                }
            }
            else if (Race == 2)
            {
                if (MainGoalNum == 1)
                {
                    GameLogic.AH_H_Cargo--;
                }
                else if (MainGoalNum == 3)
                {
                    GameLogic.HO_H_Cargo--;
                }
            }
            else if (Race == 3)
            {
                if (MainGoalNum == 2)
                {
                    GameLogic.HO_O_Cargo--;
                }
                else if (MainGoalNum == 1)
                {
                    GameLogic.OA_O_Cargo--;
                }
            }




            // Destroy is deferred to the end of the frame, so the routing and movement below still
            // run this frame.
            Destroy(transform.gameObject);
        }
        /////////
        if (MainGoalNum != 0)
        {
            // Counts the ship once on its route from race to goal; for example, race 1 headed to
            // goal 2 adds one to AH_A_Cargo.
            if (!RouteCounted)
            {
                RouteCounted = true;
                if (Race == 1)
                {
                    if (MainGoalNum == 2)
                    {
                        GameLogic.AH_A_Cargo++;
                    }
                    else if (MainGoalNum == 3)
                    {
                        GameLogic.OA_A_Cargo++;
                    }
                }
                else if (Race == 2)
                {
                    if (MainGoalNum == 1)
                    {
                        GameLogic.AH_H_Cargo++;
                    }
                    else if (MainGoalNum == 3)
                    {
                        GameLogic.HO_H_Cargo++;
                    }
                }
                else if (Race == 3)
                {
                    if (MainGoalNum == 2)
                    {
                        GameLogic.HO_O_Cargo++;
                    }
                    else if (MainGoalNum == 1)
                    {
                        GameLogic.OA_O_Cargo++;
                    }
                }
            }



            // Takes the first object with the goal's tag and caches it, so later changes to
            // MainGoalNum do not change Goal.
            if (!HaveMainGoal)
            {
                if (MainGoalNum == 1)
                {
                    Goal = GameObject.FindGameObjectsWithTag("PlanetA")[0].transform;
                }
                if (MainGoalNum == 2)
                {
                    Goal = GameObject.FindGameObjectsWithTag("PlanetH")[0].transform;
                }
                if (MainGoalNum == 3)
                {
                    Goal = GameObject.FindGameObjectsWithTag("PlanetO")[0].transform;
                }
                HaveMainGoal = true;
            }
            /// GO
            if (HaveMainGoal && HaveFuel)
            {
                // Within 10 units of the goal the ship moves five times faster. Speed is BaseSpeed
                // + SpeedRaceBased[Race - 1] + 1, for example 2 + 1 + 1 = 4 units per scaled
                // second, or 20 near the goal.
                if ((Goal.position - transform.position).magnitude < 10)
                {
                    transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * (GameLogic.BaseSpeed + GameLogic.SpeedRaceBased[Race - 1] + 1) * 5);
                }
                else
                {
                    transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * (GameLogic.BaseSpeed + GameLogic.SpeedRaceBased[Race - 1] + 1));
                }
            }
            if (Goal != null)
            {
                // The target keeps the ship's own height, so the ship turns only around the
                // vertical axis. It turns after moving, so each step uses the previous frame's
                // heading.
                transform.LookAt(new Vector3(Goal.position.x, transform.position.y, Goal.position.z));
            }
        }
    }
}
