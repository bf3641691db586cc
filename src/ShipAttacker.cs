/*
 * Drives one combat ship of one of three factions, chosen by its layer in Start, and keeps the
 * shared static GameLogic counters and scores in step with it. Every two seconds Update buys fuel
 * from the faction's resources, and without fuel the ship neither moves nor fires. When
 * MainGoalNum is nonzero, the ship counts itself onto a route once, hunts enemies within 4 units
 * and otherwise flies to a target planet. OnCollisionEnter applies bullet damage and planet
 * impacts; death from damage is resolved in the next Update, where the route counter is
 * decremented again.
 */
using UnityEngine;

public class ShipAttacker : MonoBehaviour
{



	/// <summary>
	/// Zero leaves the ship idle apart from fuel and death handling; 1, 2 and 3 pick the PlanetA,
	/// PlanetH or PlanetO target and also select which route counter is changed.
	/// </summary>
	public int MainGoalNum;
	int EnemyMask ;
	Transform Goal;
	bool HaveMainGoal;
	/// <summary>
	/// Lowered only by enemy bullets; Update destroys the ship once it reaches zero or below.
	/// </summary>
	float Health = 50;
	bool HaveFuel = true;
	/// <summary>
	/// Once true it stays true, so each ship picks a Cargo target at most once in its life.
	/// </summary>
	bool ChasedCargo = false;
	public GameObject ThisBullet;
	int Race;
	/// <summary>
	/// Race of the bullet that first took Health to zero or below; it stays 0 until then and is
	/// never overwritten.
	/// </summary>
	int RaceBulletKill;
	/// <summary>
	/// Advances only in frames where the ship chases a target and does not fire.
	/// </summary>
	float FireTimer = 0;
	/// <summary>
	/// Ensures the route counter is incremented only once, mirroring the single decrement on death
	/// or impact.
	/// </summary>
	bool RouteCounted = false;
	float FuelTimer=0;

	

	// Start is called before the first frame update
	void Start()
    {
        // The layer decides the faction: 21, 22, 23 map to Race 1, 2, 3, and EnemyMask is set to
        // the other two layers as enemies.
        if (gameObject.layer == 21) { EnemyMask = (1 << 22) + (1 << 23); Race = 1; };
        if (gameObject.layer == 22) { EnemyMask = (1 << 21) + (1 << 23); Race = 2; };
        if (gameObject.layer == 23) { EnemyMask = (1 << 21) + (1 << 22); Race = 3; };
        // Physics.IgnoreLayerCollision is global, so each Start call changes the setting for all
        // objects on these layer pairs, not only this ship.
        Physics.IgnoreLayerCollision(17, 23, true);
        Physics.IgnoreLayerCollision(16, 22, true);
        Physics.IgnoreLayerCollision(15, 21, true);
    }


	private void OnCollisionEnter(Collision collision)
	{ 
			
		// Only enemy ships react to a planet; a ship touching its own faction's planet is ignored
		// here.
		if (collision.transform.CompareTag("PlanetA")) { 
		if (Race == 2) {
				// Aggression falls by Prec_PlanetAttack plus the attacker's tech level minus one;
				// with Prec_PlanetAttack 5 and tech 2 it falls by 6.
				GameLogic.Agress_A_H = GameLogic.Agress_A_H - GameLogic.Prec_PlanetAttack - GameLogic.TechRes_H[0] + 1;
				// Deaths are Planet_KillPop times (BaseAttack plus the race bonus) times attack
				// tech; for example 10 * (2 + 1) * 2 = 60.
				int Death = GameLogic.Planet_KillPop* (GameLogic.BaseAttack + GameLogic.AttackRaceBased[1])* GameLogic.TechRes_H[0] ;
				GameLogic.Popul_A = GameLogic.Popul_A - Death;
				if (GameLogic.SideChosen == 1) { Notifications.SetMessageGen(2, "Attack on planet. "+ Death+ " Died."); }
				// Undoes the route increment made in Update before the ship is destroyed on
				// impact.
				if (MainGoalNum == 1) { GameLogic.AH_H_Ship--; } else if (MainGoalNum == 3) { GameLogic.HO_H_Ship--; }
				GameLogic.ApreferTo_H = 1;
				Destroy(transform.gameObject);
			}
		if (Race == 3) {
				GameLogic.Agress_O_A = GameLogic.Agress_O_A - GameLogic.Prec_PlanetAttack - GameLogic.TechRes_O[0] + 1;
				int Death = GameLogic.Planet_KillPop * (GameLogic.BaseAttack + GameLogic.AttackRaceBased[2])* GameLogic.TechRes_O[0] ;
				GameLogic.Popul_A = GameLogic.Popul_A - Death;
				if (GameLogic.SideChosen == 1) { Notifications.SetMessageGen(3, "Attack on planet. " +Death+ " Died."); }
				if (MainGoalNum == 2) { GameLogic.HO_O_Ship--; } else if (MainGoalNum == 1) { GameLogic.OA_O_Ship--; }
				GameLogic.ApreferTo_O = 1;
				Destroy(transform.gameObject);
			}
		}
		if (collision.transform.CompareTag("PlanetH")) {
			if (Race == 1) {
				GameLogic.Agress_A_H = GameLogic.Agress_A_H - GameLogic.Prec_PlanetAttack - GameLogic.TechRes_A[0] + 1;
				int Death = GameLogic.Planet_KillPop * (GameLogic.BaseAttack + GameLogic.AttackRaceBased[0])* GameLogic.TechRes_A[0] ;
				GameLogic.Popul_H = GameLogic.Popul_H - Death;
				if (GameLogic.SideChosen == 2) { Notifications.SetMessageGen(1, "Attack on planet. "+Death+" Died."); }
				if (MainGoalNum == 2) { GameLogic.AH_A_Ship--; } else if (MainGoalNum == 3) { GameLogic.OA_A_Ship--; }
				GameLogic.HpreferTo_A = 1;
				Destroy(transform.gameObject);
			}
			if (Race == 3) {
				GameLogic.Agress_H_O = GameLogic.Agress_H_O - GameLogic.Prec_PlanetAttack - GameLogic.TechRes_O[0] + 1;
				int Death = GameLogic.Planet_KillPop * (GameLogic.BaseAttack + GameLogic.AttackRaceBased[2])* GameLogic.TechRes_O[0];
				GameLogic.Popul_H = GameLogic.Popul_H - Death;
				if (GameLogic.SideChosen == 2) { Notifications.SetMessageGen(3, "Attack on planet. " + Death + " Died."); }
				if (MainGoalNum == 2) { GameLogic.HO_O_Ship--; } else if (MainGoalNum == 1) { GameLogic.OA_O_Ship--; }
				GameLogic.HpreferTo_O = 1;
				Destroy(transform.gameObject);
			}
		}
		if (collision.transform.CompareTag("PlanetO")) {
			if (Race == 1) {
				GameLogic.Agress_O_A = GameLogic.Agress_O_A - GameLogic.Prec_PlanetAttack - GameLogic.TechRes_A[0] + 1;
				int Death = GameLogic.Planet_KillPop  * (GameLogic.BaseAttack + GameLogic.AttackRaceBased[0]) * GameLogic.TechRes_A[0];
				GameLogic.Popul_O = GameLogic.Popul_O - Death;
				if (GameLogic.SideChosen == 3) { Notifications.SetMessageGen(1, "Attack on planet. "+Death+" Died."); }
				if (MainGoalNum == 2) { GameLogic.AH_A_Ship--; } else if (MainGoalNum == 3) { GameLogic.OA_A_Ship--; }
				GameLogic.OpreferTo_A = 1;
				Destroy(transform.gameObject);
			}
			if (Race == 2) {
				GameLogic.Agress_H_O = GameLogic.Agress_H_O - GameLogic.Prec_PlanetAttack - GameLogic.TechRes_H[0] + 1;
				int Death = GameLogic.Planet_KillPop* (GameLogic.BaseAttack + GameLogic.AttackRaceBased[1]) * GameLogic.TechRes_H[0];
				GameLogic.Popul_O = GameLogic.Popul_O - Death;
				if (GameLogic.SideChosen == 3) { Notifications.SetMessageGen(2, "Attack on planet. " + Death + " Died."); }
				if (MainGoalNum == 1) { GameLogic.AH_H_Ship--; } else if (MainGoalNum == 3) { GameLogic.HO_H_Ship--; }
				GameLogic.OpreferTo_H = 1;
				Destroy(transform.gameObject);
			}
		}
		// Own-faction bullets are ignored. Damage is the attacker's (BaseAttack + race bonus) *
		// attack tech divided by the defender's (BaseDeffence + race bonus) * defence tech; for
		// example (2+1)*2 / ((1+1)*3) = 1. The bullet is removed on every enemy hit.
		if (collision.transform.CompareTag("BulletA") && Race != 1) {
			if (Race == 2) { Health = Health - ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[0]) * GameLogic.TechRes_A[0] / ((GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[1]) * GameLogic.TechRes_H[1])); }
			else if (Race == 3) { Health = Health - ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[0]) * GameLogic.TechRes_A[0] / ((GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[2]) * GameLogic.TechRes_O[1])); }
				if (RaceBulletKill == 0 && Health <= 0) { RaceBulletKill = 1; }
				Destroy(collision.gameObject);
			}
		if (collision.transform.CompareTag("BulletH") && Race != 2) {
			if (Race == 1) { Health = Health - ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[1]) * GameLogic.TechRes_H[0] / ((GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[0]) * GameLogic.TechRes_A[1])); }
			else if (Race == 3) { Health = Health - ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[1]) * GameLogic.TechRes_H[0] / ((GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[2]) * GameLogic.TechRes_O[1])); }
				if (RaceBulletKill == 0 && Health <= 0) { RaceBulletKill = 2; }
				Destroy(collision.gameObject);
			}
		if (collision.transform.CompareTag("BulletO") && Race != 3) {
			if (Race == 2) { Health = Health - ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[2]) * GameLogic.TechRes_O[0] / ((GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[1]) * GameLogic.TechRes_H[1])); }
			else if (Race == 1) { Health = Health - ((GameLogic.BaseAttack + GameLogic.AttackRaceBased[2]) * GameLogic.TechRes_O[0] / ((GameLogic.BaseDeffence + GameLogic.DeffenceRaceBased[0]) * GameLogic.TechRes_A[1])); }
				if (RaceBulletKill == 0 && Health <= 0) { RaceBulletKill = 3; }
				Destroy(collision.gameObject);
			}
	}

	




	
    // Update is called once per frame
    void Update()
    {
		// Fuel costs (attack tech + defence tech) * 400 per ship every two seconds; tech 2 and 3
		// costs 2000. If the faction cannot pay, HaveFuel stays false until a later payment
		// succeeds.
		FuelTimer = FuelTimer + Time.deltaTime ;
		if (FuelTimer >= 2) {
			FuelTimer=0;
			
			if (Race == 1 && GameLogic.Resou_A >= (GameLogic.TechRes_A[0] + GameLogic.TechRes_A[1]) * 400) { GameLogic.Resou_A = GameLogic.Resou_A - ((GameLogic.TechRes_A[0] + GameLogic.TechRes_A[1]) * 400); HaveFuel = true; }
			else if (Race == 2 && GameLogic.Resou_H >= (GameLogic.TechRes_H[0] + GameLogic.TechRes_H[1]) * 400) { GameLogic.Resou_H = GameLogic.Resou_H - ((GameLogic.TechRes_H[0] + GameLogic.TechRes_H[1]) * 400); HaveFuel = true; }
			else if (Race == 3 && GameLogic.Resou_O >= (GameLogic.TechRes_O[0] + GameLogic.TechRes_O[1]) * 400) { GameLogic.Resou_O = GameLogic.Resou_O - ((GameLogic.TechRes_O[0] + GameLogic.TechRes_O[1]) * 400); HaveFuel = true; }
			else { HaveFuel = false; }
		}
		
		if (Health <= 0) {
			// The aggression score between the killer's faction and this ship's faction falls by
			// Prec_ShipDestroy.
			if ((Race == 1 && RaceBulletKill == 2)|| (Race == 2 && RaceBulletKill == 1)) { GameLogic.Agress_A_H = GameLogic.Agress_A_H - GameLogic.Prec_ShipDestroy; }
			if ((Race == 2 && RaceBulletKill == 3)|| (Race == 3 && RaceBulletKill == 2)) { GameLogic.Agress_H_O = GameLogic.Agress_H_O - GameLogic.Prec_ShipDestroy; }
			if ((Race == 1 && RaceBulletKill == 3)|| (Race == 3 && RaceBulletKill == 1)) { GameLogic.Agress_O_A = GameLogic.Agress_O_A - GameLogic.Prec_ShipDestroy; }

			if (Race == 1) { if (MainGoalNum == 2) { GameLogic.AH_A_Ship--; } else if (MainGoalNum == 3) { GameLogic.OA_A_Ship--; } }
			else if (Race == 2) { if (MainGoalNum == 1) { GameLogic.AH_H_Ship--; } else if (MainGoalNum == 3) { GameLogic.HO_H_Ship--; } }
			else if (Race == 3) { if (MainGoalNum == 2) { GameLogic.HO_O_Ship--; } else if (MainGoalNum == 1) { GameLogic.OA_O_Ship--; } }
			// Unity destroys the object only after the current frame, so the rest of this Update
			// still runs once.
			Destroy(transform.gameObject);
		}


		if (MainGoalNum != 0  ) {
			// A MainGoalNum equal to the ship's own faction matches no branch, so no route counter
			// changes.
			if (!RouteCounted) {
				RouteCounted = true;
				if (Race == 1) { if (MainGoalNum == 2) { GameLogic.AH_A_Ship++; } else if (MainGoalNum == 3) { GameLogic.OA_A_Ship++; } }
				else if (Race == 2) { if (MainGoalNum == 1) { GameLogic.AH_H_Ship++; } else if (MainGoalNum == 3) { GameLogic.HO_H_Ship++; } }
				else if (Race == 3) { if (MainGoalNum == 2) { GameLogic.HO_O_Ship++; } else if (MainGoalNum == 1) { GameLogic.OA_O_Ship++; } }

			}


			


			// Triggers are included, so trigger colliders on the two enemy layers also count as
			// nearby.
			Collider[] cols = Physics.OverlapSphere(transform.position, 4, EnemyMask, QueryTriggerInteraction.Collide);

			// The first collider in array order tagged Attack, or Cargo if none has been chased
			// yet, becomes Goal; setting i past the length ends the loop.
			for (int i = 0; i < cols.Length; i++) { if (cols[i].CompareTag("Attack")) { Goal = cols[i].transform; i = cols.Length + 10; HaveMainGoal = false; } else if (cols[i].CompareTag("Cargo") && !ChasedCargo ) { Goal = cols[i].transform; i = cols.Length + 10; HaveMainGoal = false; ChasedCargo = true; } }

			// When no enemy is near, the first object carrying the target planet's tag becomes
			// Goal, and HaveMainGoal stops the search from repeating. If colliders are found but
			// none qualifies, Goal keeps its previous value.
			if (cols.Length == 0 && !HaveMainGoal) { if (MainGoalNum == 1) { Goal = GameObject.FindGameObjectsWithTag("PlanetA")[0].transform; } if (MainGoalNum == 2) { Goal = GameObject.FindGameObjectsWithTag("PlanetH")[0].transform; } if (MainGoalNum == 3) { Goal = GameObject.FindGameObjectsWithTag("PlanetO")[0].transform; }HaveMainGoal = true;}


			// The ship moves along its local forward axis, steered by the LookAt below; within 10
			// units of its planet it moves at five times BaseSpeed.
			if (HaveMainGoal && HaveFuel)  {  if ((Goal.position - transform.position).magnitude < 10) { transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * GameLogic.BaseSpeed * 5); } else {transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * GameLogic.BaseSpeed);}}
			else if (HaveFuel)  {  if (Goal != null) { if ((Goal.position - transform.position).magnitude > 2) { transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime * GameLogic.BaseSpeed); } }

															// Shots come about every half second; the bullet
															// takes the ship's position and rotation and the
															// same parent.
															if (FireTimer > 0.5f) {
																Instantiate(ThisBullet, transform.position, transform.rotation, transform.parent);
																FireTimer = 0;
															}
															else { FireTimer = FireTimer + Time.deltaTime; }  }


			// Uses the ship's own height as the target's y, so it turns only in the horizontal
			// plane.
			if (Goal != null) {transform.LookAt(new Vector3(Goal.position.x, transform.position.y, Goal.position.z)); }
		}
	
	
		




	}


}
