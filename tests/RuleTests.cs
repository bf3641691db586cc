// The rules that the jobs rest on: refusals, damage and blame, fuel, the end of the game, notices,
// the camera and the sound manager.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// These facts check the limits and refusals behind the jobs. They use the same command host and
/// static game state.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ShipsAreRefusedUntilTheSideHasTheirFullPrice()
    {
        Run("click GameLogic ChoseSide 3");
        // 799 is one short of the 800 both ships cost O, so neither purchase may take anything or
        // raise a notice.
        GameLogic.Resou_O = 799;
        Run("click GameLogic BuyAttack1", "click GameLogic BuyCargo2", "wait 0.1");
        Assert.Empty(Ships("Attack").Concat(Ships("Cargo")));
        Assert.Empty(Notices());
        Assert.Equal(799, GameLogic.Resou_O);
        GameLogic.Resou_O = 800;
        Run("click GameLogic BuyAttack1", "wait 0.1");
        Assert.Single(Ships("Attack"));
        // Exactly 800 is enough, and it is spent in full.
        Assert.Equal((0, 1), (GameLogic.Resou_O, GameLogic.HO_O_Ship));
    }

    [Fact]
    public void ResearchIsRefusedWithoutAPointOrTheLevelsCost()
    {
        Run("click GameLogic ChoseSide 2");
        GameLogic.Resou_H = 1000000;
        // With no research point, the press is refused even with plenty of resources.
        Run("click PlayerControlingUI BuyTechCargo");
        GameLogic.Research_H = 1;
        // With a point but 5999, one short of this level's 6000, the press is refused again.
        GameLogic.Resou_H = 5999;
        Run("click PlayerControlingUI BuyTechCargo");
        // The cargo level stays at 1 and nothing was spent.
        Assert.Equal((1, 1, 5999), (GameLogic.TechRes_H[3], GameLogic.Research_H, GameLogic.Resou_H));
    }

    /// <summary>
    /// Places the shooter's bullet prefab right on the target, so every copy hits during the single
    /// frame stepped here.
    /// </summary>
    static void Fire(GameObject shooter, GameObject target, int bullets)
    {
        GameObject bullet = shooter.GetComponent<ShipAttacker>().ThisBullet;
        for (int i = 0; i < bullets; i++)
        {
            Object.Instantiate(bullet, target.transform.position, Quaternion.identity, null);
        }
        Host.RunFrame(Commands.Step);
    }

    [Fact]
    public void BulletsHitByAttackOverDefenceAndTheFirstKillerTakesTheBlame()
    {
        Run("click GameLogic ChoseSide 2");
        GameLogic.Resou_O = 100000;
        // O's attack ship headed for A. With side H chosen, it belongs to neither of the shooters'
        // player.
        Logic.SpawnUnitMAIN(false, 3, 1);
        Run("wait 0.1");
        Assert.Equal(1, GameLogic.OA_O_Ship);
        GameObject ship = Ships("Attack")[0];
        // Against O's defence of 1, an H bullet takes 3 of its 50 and an A bullet 2: A's makes 50.
        Fire(Logic.ShipH, ship, 16);
        Fire(Logic.ShipA, ship, 1);
        Fire(Logic.ShipH, ship, 1);
        Run("wait 0.1");
        // 16 H bullets take 48, A's bullet takes the last 2, and H's final bullet finds the ship
        // already destroyed.
        Assert.True(ship == null);
        // Only A, whose bullet made the kill, is blamed. H-O stays at 50 even though H fired 17
        // bullets.
        Assert.Equal((39f, 50f, 0), (GameLogic.Agress_O_A, GameLogic.Agress_H_O, GameLogic.OA_O_Ship));
    }

    [Fact]
    public void AShipStopsWhileItsRaceCannotPayItsFuel()
    {
        Run("click GameLogic ChoseSide 1");
        // 1800 buys the 800 cargo ship and leaves 1000 for fuel, which runs out within the first
        // 2.5 seconds.
        GameLogic.Resou_A = 1800;
        Run("click GameLogic BuyCargo1", "wait 2.5");
        Transform ship = Ships("Cargo")[0].transform;
        Vector3 stopped = ship.position;
        Run("wait 2");
        Assert.Equal(stopped, ship.position);
        GameLogic.Resou_A = 100000;
        Run("wait 2.5");
        Assert.NotEqual(stopped, ship.position);
        // Once fuel can be paid again, the ship moves on and keeps drawing on A's resources.
        Assert.InRange(GameLogic.Resou_A, 99000, 99100);
    }

    [Theory]
    [InlineData(1, 100, 100, "saved")]
    [InlineData(2, 0, 100, "ignored")]
    [InlineData(3, 100, 0, "ignored")]
    [InlineData(3, 0, 0, "killed")]
    [InlineData(1, 0, 50, "")]
    public void TheSidesTwoRelationsDecideTheEnd(int side, float first, float second, string scene)
    {
        Run("click GameLogic ChoseSide " + side);
        // A: A-H and O-A; H: A-H and H-O; O: H-O and O-A.
        if (side == 1)
        {
            GameLogic.Agress_A_H = first;
            GameLogic.Agress_O_A = second;
        }
        else if (side == 2)
        {
            GameLogic.Agress_A_H = first;
            GameLogic.Agress_H_O = second;
        }
        else
        {
            GameLogic.Agress_H_O = first;
            GameLogic.Agress_O_A = second;
        }
        // 1.6 seconds covers the transition, so a chosen end scene has loaded by the assert.
        Run("wait 1.6");
        // When no scene line was printed, the failed match yields an empty group, which matches
        // the last row.
        Assert.Equal(scene, Regex.Match(Printed.ToString(), @"scene (\w+)").Groups[1].Value);
    }

    [Fact]
    public void WhenANoticeExpiresTheLaterOnesSlideUpAndFreeTheirSlot()
    {
        Notifications.SetMessageGen(1, "old");
        Run("wait 2");
        Notifications.SetMessageGen(1, "new");
        // By now the old notice has expired and the new one has not.
        Run("wait 2.2");
        Assert.Equal(new[] { "new" }, Notices());
        Transform list = GameObject.Find("Notifications").transform;
        // The remaining notice slid up into the first slot at 0.
        Assert.Equal(0f, list.GetChild(1).localPosition.y);
        Notifications.SetMessageGen(1, "newer");
        // The freed second slot at -100 goes to the next notice at once, with no frame stepped.
        Assert.Equal(-100f, list.GetChild(2).localPosition.y);
    }

    [Fact]
    public void TheCameraStaysInItsLimitsAndOnlyAShortStillPressOffTheUIClicks()
    {
        CameraMovement camera = Script<CameraMovement>();
        Run("click GameLogic ChoseSide 1", "wait 0.1");
        // A's star lies under the screen's centre.
        Run("mouse down 400 300", "wait 0.3", "mouse up 400 300");
        Assert.False(camera.Astats.activeSelf);
        Host.PointerOverUI = true;
        // A press over the UI is ignored even when it is short and still.
        Run("mouse down 400 300", "mouse up 400 300");
        Assert.False(camera.Astats.activeSelf);
        Host.PointerOverUI = false;
        // Dragging 300 pixels down moves the camera 12 up the map, past its limit of 30.
        Run("mouse down 400 300", "mouse move 400 0", "mouse up 400 0");
        // A press that moved is no click, whatever its length.
        Assert.False(camera.Astats.activeSelf);
        Assert.Equal(30f, camera.transform.position.z);
        // A large scroll stops at the lowest height of 5.
        Run("scroll 100");
        Assert.Equal(5f, camera.CameraY);
    }

    [Fact]
    public void AReloadedSceneKeepsTheFirstAudioManager()
    {
        AudioManager first = AudioManager.instance;
        // Reloading the scene creates a second manager, which must give way to the first.
        Run("click Scenemanag LoadSceene Game", "wait 2");
        Assert.True(first != null);
        Assert.Same(first, AudioManager.instance);
        // After the reload, exactly one object carries an AudioManager.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.GetComponent<AudioManager>() != null);
    }

    [Fact]
    public void AnUnknownSoundOnlyWarns()
    {
        // No side or scene step is needed; the lookup happens at once.
        AudioManager.instance.Play("nope");
        Assert.Contains("Sound: nope not found!", Errors.ToString());
        // An unknown name logs a warning and plays nothing.
        Assert.DoesNotContain("sound nope", Printed.ToString());
    }

    [Fact]
    public void ARivalAnswersAnAttackWithAShipOfItsOwn()
    {
        // Seed 1 rolls no supernova, then 11 of O's 70 in 100.
        Run("seed 1", "click GameLogic ChoseSide 1");
        GameLogic.Resou_O = 100000;
        // O's preference toward A is set to 1, and answering the attack uses it up, so it drops to
        // 0.
        GameLogic.OpreferTo_A = 1;
        Run("wait 1.1");
        // O sends one attack ship of its own at A.
        Assert.Equal((1, 0), (GameLogic.OA_O_Ship, GameLogic.OpreferTo_A));
        Assert.Equal(new[] { "Sended attack ship in response to your attack" }, Notices());
    }
}
