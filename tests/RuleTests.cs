/*
 * Checks, one branch at a time, the rules that the job tests depend on, using the same Play
 * helpers. Wheel runs a full press, move and release on the choice wheel. Its pixel targets map to
 * quadrants as the first test traces them: x 920 or 1000 for left or right and y 580 or 500 for
 * top or down, while a release at 960 540 selects nothing. Walks and waits reuse the scene
 * positions of the job tests.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on, grouped by part.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void ChoiceWheel_PicksTheQuadrantByAngleAndNothingInsideTheDeadZone()
    {
        ChoiceWheel wheel = Find<ChoiceWheel>();
        Input("down <Mouse>/leftButton", "wait 0.05");
        // Each pointer spot must enlarge its own quadrant to 1.4.
        foreach ((int x, int y, string quadrant) in new[] { (920, 580, "topLeft"), (1000, 580, "topRight"), (920, 500, "downLeft"), (1000, 500, "downRight") })
        {
            Input($"mouse {x} {y}", "wait 0.1");
            Assert.Equal(1.4f, Field<GameObject>(wheel, quadrant).transform.localScale.x);
        }
        // A point close to the centre falls in the dead zone. No item is picked there, and the
        // last enlarged quadrant goes back to scale 1.
        Input("mouse 970 550", "wait 0.1");
        Assert.Null(Field<GameObject>(wheel, "pickedItemGameObject"));
        Assert.Equal(1, Field<GameObject>(wheel, "downRight").transform.localScale.x);
    }

    [Fact]
    public void Inventory_RefusesAnItemThatIsNotHeld()
    {
        Load(1);
        // In the main level nothing is held yet, so neither key 2 nor a topRight pick on the wheel
        // may select Platform2, and its tilemap keeps its collider.
        Input("down 2", "up 2", "wait 0.05");
        Wheel(1000, 580);
        Assert.Equal(Manager.DisableType.None, CurrentItem);
        Assert.True(Named("Platform2Bridge").GetComponent<TilemapCollider2D>().enabled);
    }

    [Fact]
    public void Manager_TimeFreezesItsGroupUntilAnotherItemIsChosen()
    {
        Load(1);
        // The walk left and e press pick up the Time item. The half-second wait leaves a bullet in
        // flight for the checks.
        Input("stick -1 0", "wait 0.4", "stick 0 0", "down e", "up e", "wait 0.5");
        Transform lift = Find<MovingPlatform>().transform;
        Bullet bullet = Find<Bullet>();
        Wheel(1000, 500);
        Assert.Equal(Manager.DisableType.Time, CurrentItem);
        Vector2 liftAt = lift.position;
        Vector2 bulletAt = bullet.transform.position;
        // While Time is selected, the lift and the bullet keep their positions for 3 s and the
        // flower's animator is in Playback mode.
        Input("wait 3");
        Assert.Equal(liftAt, (Vector2)lift.position);
        Assert.Equal(bulletAt, (Vector2)bullet.transform.position);
        Animator flower = Find<Flower>().GetComponent<Animator>();
        Assert.Equal(AnimatorRecorderMode.Playback, flower.recorderMode);
        Wheel(960, 540);
        Assert.Equal(Manager.DisableType.None, CurrentItem);
        Input("wait 0.2");
        // Selecting None lets the lift move again and returns the animator to Offline.
        Assert.NotEqual(liftAt, (Vector2)lift.position);
        Assert.Equal(AnimatorRecorderMode.Offline, flower.recorderMode);
        Wheel(1000, 500);
        Input("wait 1");
        // A second second of freeze must keep the same bullet alive and spawn no other
        // Bullet(Clone).
        Assert.True(bullet && !Named("Bullet(Clone)", 1));
    }

    [Fact]
    public void Manager_NeverRevivesTheBoss()
    {
        RunToTheBossItem();
        Input("down e", "up e", "wait 0.1");
        // Deselecting and then choosing Boss again must not bring the boss back. Its collider
        // stays off and its sprite stays at alpha 0.3.
        Wheel(960, 540);
        Wheel(920, 500);
        Assert.Equal(Manager.DisableType.Boss, CurrentItem);
        Assert.False(Find<Boss>().GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0.3f, Find<Boss>().GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void Jump_WithinHangTimeAfterALedgeOncePerLandingAndNotAfter()
    {
        Input("down space");
        RunUntil(() => !Grounded);
        // A second press 0.03 s after leaving the ground gives no new jump, so upward speed stays
        // below 9.
        Input("up space", "wait 0.03", "down space", "wait 0.02");
        Assert.True(Body.velocity.y < 9);
        Input("up space", "stick -1 0");
        RunUntil(() => Grounded && !Field<bool>(Player, "isJumping"));
        RunUntil(() => !Grounded);
        // Walking off a ledge and pressing 0.05 s later still jumps, with upward speed above 9.
        Input("wait 0.05", "down space", "wait 0.02");
        Assert.True(Body.velocity.y > 9);
        Load(0);
        Input("up space", "stick 1 0");
        RunUntil(() => !Grounded, 8);
        // Pressing 0.15 s after leaving the ground does not jump. Releasing space then leaves the
        // fall speed unchanged, because there is no jump to cut.
        Input("wait 0.15", "down space", "wait 0.02");
        float falling = Body.velocity.y;
        Assert.True(falling < 0);
        Input("up space");
        Assert.Equal(falling, Body.velocity.y);
    }

    [Fact]
    public void Dash_OnTheGroundAfterTheCooldownButOnceInTheAir()
    {
        // On the ground a second dash 0.6 s after the first is allowed, at speed 20 to the left.
        Input("stick -1 0", "wait 0.1", "down leftShift", "up leftShift", "wait 0.6", "down leftShift", "up leftShift");
        Assert.Equal(-20, Body.velocity.x);
        RunUntil(() => !Grounded);
        Input("wait 0.4", "down leftShift", "up leftShift");
        Assert.Equal(-20, Body.velocity.x);
        Input("wait 0.6", "down leftShift", "up leftShift");
        // In the air only one dash goes through. The later press leaves the plain run speed of 5.
        Assert.Equal(-5, Body.velocity.x);
    }

    [Fact]
    public void PlayerDeath_IgnoresHitsWhileDying()
    {
        Load(1);
        Input("stick -1 0");
        RunUntil(() => Player.GetComponent<Animator>().GetBool("Dying"), 6);
        // Only the animator flag is cleared and the player is shifted 0.1 up. If the hit were
        // handled again the flag would be set back, and the assertion shows it is not.
        Player.GetComponent<Animator>().SetBool("Dying", false);
        Player.transform.position += new Vector3(0, 0.1f);
        Input("wait 0.3");
        Assert.False(Player.GetComponent<Animator>().GetBool("Dying"));
    }

    [Fact]
    public void SavePoint_HandsOverToTheNextAndTheGroundTagPicksTheSprite()
    {
        Load(1);
        ParticleSystem dust = Field<ParticleSystem>(Player, "dustParticle");
        Input("stick 1 0", "wait 3.2");
        // The dust sprite follows the ground under the player: Rock after 3.2 s of running right,
        // SandStone further on.
        Assert.Equal("Rock", dust.textureSheetAnimation.GetSprite(0).name);
        Input("wait 2.9", "stick 0 0", "wait 0.1");
        Assert.Equal("SandStone", dust.textureSheetAnimation.GetSprite(0).name);
        GameObject first = Named("SavePoint");
        GameObject second = Named("SavePoint", 1);
        // Reaching the second save point returns the first to Intensity 0 with its collider on,
        // while the second takes Intensity 1 and turns its collider off.
        Assert.Equal(0, first.GetComponent<SpriteRenderer>().material.GetFloat("Intensity"));
        Assert.True(first.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1, second.GetComponent<SpriteRenderer>().material.GetFloat("Intensity"));
        Assert.False(second.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void ItemPicker_NothingInReachDoesNothingTheShrineQuitsTheBookLoadsTheBossScene()
    {
        // With nothing in reach, e neither loads a scene nor requests quit, even after a wait
        // longer than the transition.
        Input("down e", "up e", "wait 1.2");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.False(Engine.QuitRequested);
        Load(1);
        // The item about 5.6 s to the right in the main level loads BossScene.
        Input("stick 1 0", "wait 5.6", "stick 0 0", "down e", "up e", "wait 1.1");
        Assert.Equal("BossScene", SceneManager.GetActiveScene().name);
        Load(0);
        // The object left of the menu start requests quit on the press itself, before any release.
        Input("stick -1 0", "wait 0.6", "down e");
        Assert.True(Engine.QuitRequested);
    }
}
