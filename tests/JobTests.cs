// One short test for each job of shared/JOBS.md, in its order, through the scripts in src/ as the
// example host joins them.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact drives the scene with text commands passed to Run, then reads GameLogic's static
/// fields, the UI scripts' labels and the lines gathered in Printed and Errors.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void ChoosingASideStartsItsTimersFollowsItsStarAndFillsItsLabels()
    {
        // Side 2 is H. The 1.5 second wait lets the first one-second tick run, so the labels read
        // below already hold values.
        Run("click GameLogic ChoseSide 2", "wait 1.5");
        Assert.Same(Logic.StarH, CameraMovement.FollowPlanetPoint);
        Vector3 camera = Camera.main.transform.position;
        // Only the ground-plane coordinates are compared. The camera's height is left out of the
        // check.
        Assert.Equal((-17f, -10f), (camera.x, camera.z));
        Assert.Equal("1400", Script<PlayerControlingUI>().CargoCost1.text);
        Assert.Equal(("1", "9"), (Logic.YourPop.text, Logic.YourRes.text));
    }

    [Fact]
    public void EachSecondPopulationGrowsByHousesAndResourcesByMines()
    {
        Run("click GameLogic ChoseSide 1");
        // These counts are set after the side is chosen and before the wait, so the first tick
        // already grows by them.
        GameLogic.Popul_HOUSE_A = 3;
        GameLogic.Resou_MINE_H = 2;
        Run("wait 1.5");
        // Only A's houses and H's mines were changed, so the other races show their unchanged
        // rates.
        Assert.Equal((6, 1, 3), (GameLogic.Popul_A, GameLogic.Popul_H, GameLogic.Popul_O));
        Assert.Equal((8, 18, 4), (GameLogic.Resou_A, GameLogic.Resou_H, GameLogic.Resou_O));
    }

    [Fact]
    public void HousesAndMinesCostTheirBaseToTheCountOwned()
    {
        Run("click GameLogic ChoseSide 1");
        GameLogic.Resou_A = 100;
        // 50, then 2500 that A can't pay, then a mine for 2.
        Run("click PlayerControlingUI BuyHouse", "click PlayerControlingUI BuyHouse", "click PlayerControlingUI BuyMine");
        // 100 less 50 for the first house and 2 for the mine leaves 48. The refused second house
        // takes nothing, so A still owns 2 houses.
        Assert.Equal((2, 2, 48), (GameLogic.Popul_HOUSE_A, GameLogic.Resou_MINE_A, GameLogic.Resou_A));
    }

    [Fact]
    public void ResearchSpendsAPointAndTheLevelsCostAndKillsSome()
    {
        Run("click GameLogic ChoseSide 1");
        // Four points pay for the four presses. 24000 is exactly the four level costs, so
        // resources end at 0. A population of 1000 leaves room for the casualties to show as a
        // drop.
        GameLogic.Research_A = 4;
        GameLogic.Resou_A = 24000;
        GameLogic.Popul_A = 1000;
        Run("click PlayerControlingUI BuyTechAttack", "click PlayerControlingUI BuyTechDef",
            "click PlayerControlingUI BuyTechSpeed", "click PlayerControlingUI BuyTechCargo", "wait 0.1");
        // Each branch moves up one level, from 1 to 2.
        Assert.Equal(new[] { 2, 2, 2, 2 }, GameLogic.TechRes_A);
        Assert.Equal((0, 0), (GameLogic.Research_A, GameLogic.Resou_A));
        Assert.True(GameLogic.Popul_A < 1000);
        // Assert.All checks every notice on screen, since each press may raise its own accident
        // notice.
        Assert.All(Notices(), text => Assert.StartsWith("Accident during research. Casualties: ", text));
        // After the purchase, the attack label shows the cost of the next level.
        Assert.Equal("250000", Script<PlayerControlingUI>().Research1.text);
        // Level 4 is the last: a further press buys nothing, and its label goes blank.
        GameLogic.TechRes_A[0] = 3;
        GameLogic.Research_A = 2;
        GameLogic.Resou_A = 1000000;
        // The first press pays 500000 of the 1000000 and one of the two points. The second press,
        // at the last level, takes neither.
        Run("click PlayerControlingUI BuyTechAttack", "click PlayerControlingUI BuyTechAttack", "wait 0.1");
        Assert.Equal((4, 1, 500000, ""), (GameLogic.TechRes_A[0], GameLogic.Research_A, GameLogic.Resou_A, Script<PlayerControlingUI>().Research1.text));
        // Reaching the blank label must not log an exception.
        Assert.DoesNotContain("Exception", Errors.ToString());
    }

    [Fact]
    public void AnAttackShipFliesToTheRivalPlanetAndRamsIt()
    {
        Run("click GameLogic ChoseSide 1");
        // With growth at zero, H's population changes only through the ram.
        Logic.BasePopulationGrow = 0;
        Logic.PopulationRaseBased = new int[3];
        GameLogic.Resou_A = 100000;
        GameLogic.Popul_H = 1000;
        // As side A, BuyAttack2 sends the ship at H, and the count AH_A_Ship records it.
        Run("click GameLogic BuyAttack2", "wait 1");
        Assert.Equal(1, GameLogic.AH_A_Ship);
        Assert.Equal(new[] { "You sended Attack ship " }, Notices());
        GameObject ship = Assert.Single(Ships("Attack"));
        // Unity's overloaded equality makes the destroyed ship compare equal to null. RunUntil
        // keeps stepping until then, for at most 30 seconds.
        RunUntil(() => ship == null, 30);
        // 10 dead for each of A's attack points (2), and the relation loses 1 + level 1 - 1.
        Assert.Equal((0, 980, 59f, 1), (GameLogic.AH_A_Ship, GameLogic.Popul_H, GameLogic.Agress_A_H, GameLogic.HpreferTo_A));
    }

    [Fact]
    public void ACargoShipDeliversToTheRivalPlanet()
    {
        Run("click GameLogic ChoseSide 1");
        GameLogic.Resou_A = 100000;
        // With H's resources and mines at zero, Resou_H afterwards is exactly the delivered load
        // of 1000.
        GameLogic.Resou_H = 0;
        GameLogic.Resou_MINE_H = 0;
        Run("click GameLogic BuyCargo2", "wait 1");
        Assert.Equal(1, GameLogic.AH_A_Cargo);
        GameObject ship = Assert.Single(Ships("Cargo"));
        RunUntil(() => ship == null, 30);
        // The cargo ship raises the relation where the attack ship lowered it, and it adds 2 to
        // HpreferTo_A, not 1.
        Assert.Equal((0, 1000, 61f, 2), (GameLogic.AH_A_Cargo, GameLogic.Resou_H, GameLogic.Agress_A_H, GameLogic.HpreferTo_A));
        // The extra short wait gives the stats panel a frame to copy the new value.
        Run("wait 0.02");
        Assert.Equal(GameLogic.Resou_H.ToString(), Script<OnlyStatsSet>().Hres.text);
    }

    [Fact]
    public void AnAttackShipChasesAnEnemyCargoShipAndShootsItDown()
    {
        Run("click GameLogic ChoseSide 2");
        GameLogic.Resou_H = 100000;
        // Level 4 is the top attack level, which the second research test shows.
        GameLogic.TechRes_H[0] = 4;
        // A's cargo ship for H: A can't pay its fuel, so it stops short of the way.
        Logic.SpawnUnitMAIN(true, 1, 2);
        // As side H, BuyAttack1 launches the attacker that must hunt the stalled cargo ship.
        Run("click GameLogic BuyAttack1");
        GameObject cargo = Assert.Single(Ships("Cargo"));
        bool fired = false;
        // Its bullets fly at the cargo ship and bring it down within 20 seconds.
        RunUntil(() => (fired |= Ships("BulletH").Length > 0) && cargo == null, 20);
        Run("wait 0.02");
        Assert.True(fired);
        Assert.True(cargo == null);
        // The shot-down cargo ship is taken off A's count.
        Assert.Equal((0, 58f), (GameLogic.AH_A_Cargo, GameLogic.Agress_A_H));
    }

    [Fact]
    public void RivalRacesBuildEveryFiveSecondsAndSendShipsEveryMinute()
    {
        Run("click GameLogic ChoseSide 1");
        // The rivals get ample resources so their five-second building is never refused.
        GameLogic.Resou_H = 1000000;
        GameLogic.Resou_O = 1000000;
        GameLogic.Popul_HOUSE_A = 3;
        GameLogic.Resou_MINE_A = 3;
        GameLogic.Research_H = 1;
        // 5.5 seconds covers exactly one five-second round, so each rival count rises by one, to
        // 2.
        Run("wait 5.5");
        Assert.Equal((2, 2, 2, 2), (GameLogic.Popul_HOUSE_H, GameLogic.Resou_MINE_H, GameLogic.Popul_HOUSE_O, GameLogic.Resou_MINE_O));
        Assert.Equal(2, GameLogic.TechRes_H[0]);
        Assert.Empty(Ships("Attack").Concat(Ships("Cargo")));
        // After 60.5 seconds in all, the one-minute launch has happened.
        Run("wait 55");
        Assert.NotEmpty(Ships("Attack").Concat(Ships("Cargo")));
        Assert.Equal(1, GameLogic.Research_A);
    }

    [Fact]
    public void ASupernovaStopsTheMinesAndAConjunctionKillsNineTenths()
    {
        // Seed 146 rolls the supernova at the first second.
        Run("seed 146", "click GameLogic ChoseSide 1");
        GameLogic.Resou_MINE_H = 5;
        Run("wait 1.5");
        Assert.Contains("particles SuperNova", Printed.ToString());
        // Only H's mines were raised to 5, and the supernova cuts them back to 1.
        Assert.Equal((1, 3), (GameLogic.Resou_MINE_H, GameLogic.BasicMineValue));
        Assert.Equal(new[] { "Supernova explosion. All drills stopped working." }, Notices());
        GameLogic.Popul_H = 10000;
        // Raising this planet's speed lets the conjunction come within the next 30 seconds.
        GameObject.Find("PlanetA").GetComponent<PlanetRotation>().PlanetSpeed = 2;
        Run("wait 30");
        // Nine tenths of 10000 die, leaving 1000. The growth over 30 seconds may add up to 100
        // more.
        Assert.InRange(GameLogic.Popul_H, 1000, 1100);
        Assert.Contains("Planetary conjunction. Gravity stopped working. Only a few survived.", Notices());
    }

    [Fact]
    public void BothRelationsAtZeroEndTheGameInTheKilledScene()
    {
        Run("click GameLogic ChoseSide 1");
        // Both relations that count for side A are set to zero.
        GameLogic.Agress_A_H = 0;
        GameLogic.Agress_O_A = 0;
        Run("wait 1.4");
        // The end holds on every frame, but the transition starts once.
        Assert.Single(Regex.Matches(Printed.ToString(), "trigger Transition End"));
        Assert.DoesNotContain("scene killed", Printed.ToString());
        // The scene loads only after the transition has had time to run.
        Run("wait 0.2");
        Assert.Contains("scene killed", Printed.ToString());
        // Logic turns null because its scene was unloaded.
        Assert.True(Logic == null);
    }

    [Fact]
    public void NoticesStackDownwardTintedByRaceWithTheirSound()
    {
        // Race 2 gives a blue notice and race 3 a red one. No side needs to be chosen for notices.
        Notifications.SetMessageGen(2, "first");
        Notifications.SetMessageGen(3, "second");
        Run("wait 0.1");
        Assert.Equal(new[] { "first", "second" }, Notices());
        Transform list = GameObject.Find("Notifications").transform;
        // Child 0 of the list is not a notice, so the first notice is child 1.
        NotifMesage first = list.GetChild(1).GetComponent<NotifMesage>();
        NotifMesage second = list.GetChild(2).GetComponent<NotifMesage>();
        // The second notice sits 100 below the first.
        Assert.Equal((0f, -100f), (first.transform.localPosition.y, second.transform.localPosition.y));
        Assert.Equal((true, false, true), (first.BLUE.activeSelf, first.RED.activeSelf, second.RED.activeSelf));
        // Each notice plays its sound once.
        Assert.Equal(2, Regex.Matches(Printed.ToString(), "sound notif").Count);
        // Four seconds is past both notices' lifetime, so both are gone.
        Run("wait 4");
        Assert.Empty(Notices());
    }

    [Fact]
    public void AShortClickOnAStarFollowsItAndOpensItsPanelAndTheWheelZoomsOrSetsSpeed()
    {
        CameraMovement camera = Script<CameraMovement>();
        // ShowStats opens the panel of the chosen side's star, which is A.
        Run("click GameLogic ChoseSide 1", "click Main Camera ShowStats");
        Assert.True(camera.Astats.activeSelf);
        // From 60 above A's star, H's star lies at screen point (253, 40).
        Run("click Main Camera DebugZooom 60", "wait 2", "mouse down 253 40", "mouse up 253 40");
        // A press and release at the same point, with no wait between, counts as a short click. It
        // switches the followed star from A to H.
        Assert.Same(Logic.StarH, CameraMovement.FollowPlanetPoint);
        Assert.Equal((false, true), (camera.Astats.activeSelf, camera.Hstats.activeSelf));
        // A plain scroll of 5 lowers the height from 60 to 55. With OrbitSpeed named, the wheel
        // sets the time scale and leaves the zoom alone.
        Run("scroll 5", "scroll -4 OrbitSpeed", "wait 0.1");
        Assert.Equal(55f, camera.CameraY);
        Assert.Equal(0.8f, Time.timeScale, 3);
        // DebugSpeed sets the time scale directly to the given value.
        Run("click Main Camera DebugSpeed 0.5", "wait 0.1");
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void TheStatsPanelShowsEveryRaceAndItsNetIncome()
    {
        // No side is chosen. The stats panel reads these static fields for every race whatever the
        // side.
        GameLogic.Popul_A = 33;
        GameLogic.Resou_MINE_A = 2;
        GameLogic.AH_A_Ship = 1;
        GameLogic.OA_A_Cargo = 1;
        GameLogic.TechRes_O[2] = 3;
        // One short wait lets the panel refresh its labels.
        Run("wait 0.02");
        OnlyStatsSet stats = Script<OnlyStatsSet>();
        Assert.Equal(("33", "2", "1", "1", "3"), (stats.Apop.text, stats.Resou_MINE_ATEXT.text, stats.AH_A_ShipTEXT.text, stats.OA_A_CargoTEXT.text, stats.Research_O_3TEXT.text));
        // (2 + 0 + 33) * 2 mines, less 2 * 500 for the ship and 2 * 800 for the cargo ship.
        Assert.Equal("-2530/2s", stats.AperS.text);
    }

    [Fact]
    public void PlanetsSpinPlainOrTiltedAtTheSimulationSpeed()
    {
        Transform plain = GameObject.Find("PlanetA").transform;
        Transform tilted = GameObject.Find("PlanetH").transform;
        tilted.GetComponent<PlanetRotation>().PlanetAxesRot = true;
        Run("wait 1");
        // 0.2 * 50 = 10 degrees a second about y.
        Assert.Equal(MathF.Sin(5 * MathF.PI / 180), plain.localRotation.y, 2);
        Assert.Equal((0f, 0f), (plain.localRotation.x, plain.localRotation.z));
        // The tilted planet also turns about another axis, so its x component moves away from 0.
        Assert.NotEqual(0f, tilted.localRotation.x);
        // At a simulation speed of 0, the rotation must stay the same through a whole second.
        Run("click Main Camera SetSimSpeed 0", "wait 0.1");
        Quaternion stopped = plain.localRotation;
        Run("wait 1");
        Assert.Equal(stopped, plain.localRotation);
    }

    [Fact]
    public void TheAudioManagerPlaysByNameWithVarianceAndRotatesTheMusic()
    {
        // Each sound's source is set up with the clip of the same name.
        Assert.All(AudioManager.instance.sounds, s => Assert.Equal(s.name, s.source.clip.name));
        Run("click AudioMG SoundClick");
        Match click = Regex.Match(Printed.ToString(), @"sound click volume ([\d.]+) pitch ([\d.]+)");
        // 0.75 and 1, each within half of its 0.1 variance.
        Assert.InRange(float.Parse(click.Groups[1].Value, CultureInfo.InvariantCulture), 0.71f, 0.79f);
        Assert.InRange(float.Parse(click.Groups[2].Value, CultureInfo.InvariantCulture), 0.95f, 1.05f);
        // Over 481 seconds the music moves on twice, to M2 and then M3, and M1 is never printed
        // again.
        Run("wait 481");
        Assert.Equal(new[] { "M2", "M3" }, Regex.Matches(Printed.ToString(), @"sound (M\d)").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void SceneButtonsLoadAfterTheTransitionQuitAndOpenTheLinks()
    {
        // The transition is triggered at once, but the scene load waits until after it.
        Run("click Scenemanag LoadSceene Game", "wait 1.4");
        Assert.Contains("trigger Transition End", Printed.ToString());
        Assert.DoesNotContain("scene Game", Printed.ToString());
        Run("wait 0.2", "click Scenemanag Twitter", "click Scenemanag Music", "click Scenemanag ExitGame");
        Assert.Contains("scene Game", Printed.ToString());
        // Loading the Game scene again drops the current GameLogic.
        Assert.True(Logic == null);
        Assert.Contains("open https://twitter.com/ExampleStudio", Printed.ToString());
        Assert.Contains("open https://music.example/track", Printed.ToString());
        Assert.True(Host.QuitRequested);
    }
}
