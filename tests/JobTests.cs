/*
 * Plays each job end to end through the helpers in Play. Most tests switch scene with Load, drive
 * the game with input lines of stick, key and mouse moves separated by waits in game seconds, and
 * then read the outcome from components, the audio manager or private fields through reflection.
 * Many expected positions and timings come from the scene layouts and the speeds traced below, so
 * moving a level object or changing a speed shifts several tests. Parallel runs are turned off for
 * the assembly, so tests run one at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, played from the example's scenes through its input lines.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void Job01_RunMovesFlipsRaisesDustAndPlaysFootsteps()
    {
        // Half a second of full left stick must leave the player near x -2.5 and facing left
        // through the sprite's flipX, with dust emitted at 35 and footsteps playing.
        Input("stick -1 0", "wait 0.5");
        ParticleSystem dust = Field<ParticleSystem>(Player, "dustParticle");
        Assert.Equal(-2.5f, PlayerPosition.x, 0.1f);
        Assert.True(Player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(35, dust.emission.rateOverTime);
        Assert.True(Playing("PlayerFootsteps"));
        // The release is checked after only 0.05 s, so dust emission and the footstep sound must
        // stop within a few frames of the stick returning to rest.
        Input("stick 0 0", "wait 0.05");
        Assert.Equal(0, dust.emission.rateOverTime);
        Assert.False(Playing("PlayerFootsteps"));
    }

    [Fact]
    public void Job02_JumpRisesFallsAndLandsWithImpact()
    {
        // One frame on, the frame after the press runs a physics step, so the player leaves the
        // ground at once.
        Input("wait 0.02", "down space", "wait 0.1");
        // Upward speed is sampled while space is still held, so the next check can trace the jump
        // cut: if the player is rising at 10 when space is released, the speed should drop to 2.
        float rising = Body.velocity.y;
        Input("up space");
        Assert.Equal(rising * 0.2f, Body.velocity.y, 0.01f);
        Assert.True(PlayerPosition.y > 1.5f && Body.velocity.y > 0);
        Assert.True(Playing("PlayerJump"));
        // Waits on the private grounded flag instead of a fixed time, so the landing checks run on
        // the first frame it reads true. The impact particle, its sound and the Land sprite must
        // already be set by then.
        RunUntil(() => Field<bool>(Player, "isGrounded"));
        ParticleSystem impact = Field<ParticleSystem>(Player, "impactParticle");
        Assert.True(impact.gameObject.activeSelf && impact.isPlaying);
        Assert.True(Playing("PlayerImpact"));
        Assert.Equal("Land", impact.textureSheetAnimation.GetSprite(0).name);
        Assert.Equal(0.8f, PlayerPosition.y, 0.05f);
    }

    [Fact]
    public void Job03_DashAlongTheLastHeadingWithoutGravityThenRestores()
    {
        // The stick is back at rest before shift is pressed, so the dash must follow the last
        // heading (right) rather than the zero input. That gives a velocity of 20 along x, with
        // gravity off and drag at 5 during the dash.
        Input("stick 1 0", "wait 0.1", "stick 0 0", "down leftShift", "up leftShift");
        Assert.Equal(new Vector2(20, 0), Body.velocity);
        Assert.Equal(0, Body.gravityScale);
        Assert.Equal(5, Body.drag);
        Assert.True(Playing("Dash"));
        // After 0.3 s the gravity scale is back at 3 and drag at 0, so the dash's overrides must
        // end within that time.
        Input("wait 0.3");
        Assert.Equal(3, Body.gravityScale);
        Assert.Equal(0, Body.drag);
    }

    [Fact]
    public void Job04_CameraLooksAheadKeepsItsHeightAndParallaxFollows()
    {
        Load(1);
        Transform camera = Camera.main.transform;
        Transform background = Find<Parallax>().transform;
        Input("stick 1 0", "wait 1");
        // After a second of running right the camera must lead the player by more than a unit
        // while keeping y 1.5 and z -10. The background's x stays half the camera's, so a camera
        // at x 8 puts it near 4.
        Assert.True(camera.position.x > PlayerPosition.x + 1);
        Assert.Equal(1.5f, camera.position.y, 0.01f);
        Assert.Equal(-10f, camera.position.z, 0.01f);
        Assert.Equal(camera.position.x / 2, background.position.x, 0.1f);
    }

    [Fact]
    public void Job05_PickingTheStaffLoadsTheMainLevelAfterTheTransition()
    {
        // In the menu scene this walk and e press take the staff. Its object must be gone and the
        // transition animator's Start flag set while MainMenu is still active; MainLevel is active
        // only a second later.
        Input("stick 1 0", "wait 0.6", "stick 0 0", "down e", "up e", "wait 0.1");
        Assert.False(Named("StaffItem"));
        Assert.True(Field<Transform>(Find<LevelLoader>(), "transition").GetComponent<Animator>().GetBool("Start"));
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Input("wait 1");
        Assert.Equal("MainLevel", SceneManager.GetActiveScene().name);
        // The same walk in the main level reaches the Platform1 item; PickPlatform1 uses the same
        // input lines.
        Input("stick 1 0", "wait 0.6", "stick 0 0", "down e", "up e", "wait 0.1");
        Assert.True(Player.GetComponent<Inventory>().HasItem(Manager.DisableType.Platform1));
        Assert.False(Named("Platform1Item"));
    }

    [Fact]
    public void Job06_ChoiceWheelSlowsTimePicksByAngleAndAppliesOnRelease()
    {
        PickPlatform1();
        ChoiceWheel wheel = Find<ChoiceWheel>();
        GameObject topLeft = Field<GameObject>(wheel, "topLeft");
        // The mouse is moved to 100 100 before the press, yet the look action reads the screen
        // centre once the button is down, so pressing recentres the pointer reading. Time must
        // start slowing at once.
        Input("mouse 100 100", "down <Mouse>/leftButton", "wait 0.05");
        Assert.True(wheel.InMenu);
        Assert.Equal(Scenes.ScreenCentre, Field<UnityEngine.InputSystem.InputAction>(wheel, "look").ReadValue<Vector2>());
        Assert.True(topLeft.GetComponent<Image>().enabled);
        Assert.True(wheel.GetComponent<LineRenderer>().enabled);
        Assert.True(Time.timeScale < 1);
        // The slowdown is gradual and settles at 0.3 within the next half second. A pointer at 880
        // 620 lies up and left of the centre, so topLeft is scaled to 1.4.
        Input("wait 0.4", "mouse 880 620", "wait 0.1");
        Assert.Equal(0.3f, Time.timeScale, 0.01f);
        Assert.Equal(1.4f, topLeft.transform.localScale.x);
        Vector2 line = wheel.GetComponent<LineRenderer>().GetPosition(1) - wheel.GetComponent<LineRenderer>().GetPosition(0);
        // The guide line is limited to 50 pixels, converted to world units as the orthographic
        // view height (size times 2) over the pixel height.
        Assert.True(line.magnitude <= 50 * Camera.main.orthographicSize * 2 / Camera.PixelHeight);
        Input("up <Mouse>/leftButton", "wait 0.05");
        Assert.False(topLeft.GetComponent<Image>().enabled);
        Assert.False(wheel.GetComponent<LineRenderer>().enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(Manager.DisableType.Platform1, CurrentItem);
        // The click action is captured before the boss scene loads, so the check can show that the
        // old wheel's action is disabled once its scene is gone.
        UnityEngine.InputSystem.InputAction click = Field<UnityEngine.InputSystem.InputAction>(wheel, "click");
        Load(2);
        Assert.False(click.enabled);
    }

    [Fact]
    public void Job07_ItemKeysSelectAndTheSameKeyAgainSelectsNone()
    {
        PickPlatform1();
        // Key 1 selects the held Platform1 item; pressing the same key again must return the
        // selection to None.
        Input("down 1", "up 1", "wait 0.05");
        Assert.Equal(Manager.DisableType.Platform1, CurrentItem);
        Input("down 1", "up 1", "wait 0.05");
        Assert.Equal(Manager.DisableType.None, CurrentItem);
    }

    [Fact]
    public void Job08_ApplyingAnItemSwitchesItsGroupAndTheStaffShowsIt()
    {
        PickPlatform1();
        // After the pick-up, this walk ends with the player near x 12. The fall below y 0 once
        // Platform1 is applied shows the player was standing on that bridge.
        Input("stick 1 0", "wait 0.6", "stick 0 0", "down e", "up e", "stick 1 0", "wait 1.2", "stick 0 0", "wait 0.2");
        Assert.Equal(12f, PlayerPosition.x, 0.2f);
        GameObject bridge = Named("Platform1Bridge");
        Image staff = Field<Image>(Find<Staff>(), "item");
        // Applying Platform1 fades its bridge to alpha 0.3, turns its collider off and shows the
        // Platform1 sprite in the staff's image.
        Input("down 1", "up 1", "wait 0.3");
        Assert.Equal(0.3f, bridge.GetComponent<SpriteRenderer>().color.a);
        Assert.False(bridge.GetComponent<BoxCollider2D>().enabled);
        Assert.True(PlayerPosition.y < 0);
        Assert.True(staff.enabled);
        Assert.Equal("Platform1", staff.sprite.name);
        // Key 2 swaps groups: the Platform1 bridge becomes opaque and solid again, and the
        // Platform2 tilemap is faded and loses its collider.
        Input("down 2", "up 2", "wait 0.05");
        Assert.Equal(1, bridge.GetComponent<SpriteRenderer>().color.a);
        Assert.True(bridge.GetComponent<BoxCollider2D>().enabled);
        Assert.False(Named("Platform2Bridge").GetComponent<TilemapCollider2D>().enabled);
        Assert.Equal(0.3f, Named("Platform2Bridge").GetComponent<Tilemap>().color.a);
        // Pressing 2 again selects nothing and hides the staff image.
        Input("down 2", "up 2", "wait 0.05");
        Assert.False(staff.enabled);
    }

    [Fact]
    public void Job09_MovingPlatformCarriesThePlayerUpAndBackDown()
    {
        Load(1);
        Transform lift = Find<MovingPlatform>().transform;
        // The 3.1 s wait times the lift's cycle so the walk left and the jump land the player on
        // it. The landing must parent the player to the lift's transform.
        Input("wait 3.1", "stick -1 0", "wait 0.8", "down space", "wait 0.6", "up space", "stick 0 0", "wait 0.1");
        Assert.Equal(lift, Player.transform.parent);
        Input("wait 1.5");
        // While it is carried, the player stays 1.05 above the lift's y. The lift climbs past 2
        // and then comes back below 2.5.
        Assert.Equal(lift.position.y + 1.05f, PlayerPosition.y, 0.05f);
        Assert.True(lift.position.y > 2);
        Input("wait 1.5");
        Assert.True(lift.position.y < 2.5f);
        // Jumping off must clear the parent again.
        Input("stick 1 0", "down space", "wait 0.5", "up space");
        Assert.Null(Player.transform.parent);
    }

    [Fact]
    public void Job10_FlowerFiresBulletsThatFlyAndAreRemovedOnTheGround()
    {
        Load(1);
        AudioSource spit = Find<FlowerSpit>().GetComponent<AudioSource>();
        Assert.True(spit.isPlaying);
        RunUntil(() => Find<Bullet>() != null);
        Bullet bullet = Find<Bullet>();
        Vector2 start = bullet.transform.position;
        Input("wait 0.5");
        Vector2 flown = (Vector2)bullet.transform.position - start;
        // The bullet travels 2 units in 0.5 s, so 4 units per second, heading down and left.
        Assert.Equal(2, flown.magnitude, 0.1f);
        Assert.True(flown.x < 0 && flown.y < 0);
        // The bullet must be removed within 3 s, low near the ground. The spit sound is then
        // stopped and must restart within a second.
        RunUntil(() => !bullet, 3);
        Assert.True(bullet.transform.position.y < 0.3f);
        Assert.False(spit.isPlaying);
        RunUntil(() => spit.isPlaying, 1);
    }

    [Fact]
    public void Job11_DangerKillsAndThePlayerRevivesAtTheSavePoint()
    {
        PickPlatform1();
        // Two point seven seconds of running right reach the first save point. Touching it leaves
        // its renderer off, its material Intensity at 1 and its collider off.
        Input("stick 1 0", "wait 2.7", "stick 0 0", "wait 0.1");
        SpriteRenderer savePoint = Named("SavePoint").GetComponent<SpriteRenderer>();
        Assert.False(savePoint.enabled);
        Assert.Equal(1, savePoint.material.GetFloat("Intensity"));
        Assert.False(savePoint.GetComponent<BoxCollider2D>().enabled);
        // The player walks back and applies Platform1, which drops them through the faded bridge.
        Input("stick -1 0", "wait 0.8", "stick 0 0", "down 1", "up 1");
        RunUntil(() => Body.velocity.y < -10);
        // The first sampled fall speed past -10 must still be above -10.6, so the fall speed is
        // held near that bound.
        Assert.True(Body.velocity.y > -10.6f);
        RunUntil(() => Player.GetComponent<Animator>().GetBool("Dying"));
        // Dying resets the selected item to None and plays the death sound.
        Assert.Equal(Manager.DisableType.None, CurrentItem);
        Assert.True(Playing("PlayerDeath"));
        Input("stick 1 0", "wait 0.3");
        // Stick input is ignored while dying, so x velocity stays 0.
        Assert.Equal(0, Body.velocity.x);
        Input("wait 0.45");
        Assert.True(Player.GetComponent<Animator>().GetBool("Revive"));
        // About 0.75 s after dying, Revive is set and the player is back near x 16 at the save
        // point.
        Assert.Equal(16, PlayerPosition.x, 0.2f);
        // The stick is recentred before it is pushed again, and running then resumes at 5.
        Input("stick 0 0", "stick 1 0", "wait 0.2");
        Assert.Equal(5, Body.velocity.x);
    }

    [Fact]
    public void Job12_BossChasesSnapsAndDestroysWhatItMeets()
    {
        Load(2);
        Transform boss = Find<Boss>().transform;
        float x = boss.position.x;
        Input("wait 1");
        // The boss advances 2 units in the first second.
        Assert.Equal(x + 2, boss.position.x, 0.05f);
        Input("stick 1 0", "wait 1.3", "down space", "wait 0.6", "up space", "stick 0 0", "wait 0.1");
        // After the player runs and jumps ahead, the boss sits 12 units behind the player, so it
        // catches up to that distance.
        Assert.Equal(PlayerPosition.x - 12, boss.position.x, 0.2f);
        Transform particles = Find<BossParticle>().transform;
        float height = particles.position.y;
        Input("wait 0.1");
        // The boss's particle object must move vertically within a tenth of a second.
        Assert.NotEqual(height, particles.position.y);
        GameObject rock = Named("Destructible");
        RunUntil(() => !rock, 4);
        ParticleDisabler effect = Find<ParticleDisabler>();
        // The destructible rock is gone within 4 s, and a particle effect is left at x 8.
        Assert.Equal(8, effect.transform.position.x, 0.01f);
        float made = Time.time;
        RunUntil(() => PlayerPosition.x < 1, 3);
        Assert.Equal(-8, boss.position.x, 0.01f);
        RunUntil(() => !effect, 3);
        // The effect is removed 2 s after it appears, and the camera's Shake flag is set.
        Assert.Equal(made + 2, Time.time, 0.05f);
        Assert.True(Camera.main.GetComponent<Animator>().GetBool("Shake"));
    }

    [Fact]
    public void Job13_TheBossItemKillsTheBossBreaksThePlatformAndRollsTheCredits()
    {
        RunToTheBossItem();
        // RunToTheBossItem leaves the player near x 30, next to the Boss item.
        Assert.Equal(30, PlayerPosition.x, 1f);
        Input("down e", "up e", "wait 0.1");
        Boss boss = Find<Boss>();
        Animator camera = Camera.main.GetComponent<Animator>();
        // Using the item must switch off the boss's particles and its collider within a tenth of a
        // second.
        Assert.False(Field<GameObject>(boss, "particles").activeSelf);
        Assert.False(boss.GetComponent<BoxCollider2D>().enabled);
        Input("wait 2");
        // Shake is cleared by hand here, so the later check shows whether anything sets it again
        // during the platform break.
        camera.SetBool("Shake", false);
        Input("wait 0.7");
        // The final platform still exists 2.7 s after the item is used and is gone by 3 s. Exactly
        // one GlassParticles clone is left behind.
        Assert.True(Find<FinalPlatform>());
        Input("wait 0.3");
        Assert.False(Find<FinalPlatform>());
        Assert.Equal("GlassParticles(Clone)", Find<ParticleDisabler>().gameObject.name);
        Assert.Null(Named("GlassParticles(Clone)", 1));
        Input("wait 1");
        Assert.False(camera.GetBool("Shake"));
        Input("wait 1");
        // Two seconds after the break the credits scene is active.
        Assert.Equal("CreditsScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job14_CreditsScrollFasterWhenSpedUpAndReturnToTheMenu()
    {
        Load(3);
        Transform credits = Find<CreditsPlayer>().transform;
        float y = credits.position.y;
        Input("wait 1");
        // The credits scroll 2 units per second. After enter they move 4.5 in half a second, so 9
        // per second, and they end in the main menu.
        Assert.Equal(y - 2, credits.position.y, 0.05f);
        Input("down enter", "up enter");
        y = credits.position.y;
        Input("wait 0.5");
        Assert.Equal(y - 4.5f, credits.position.y, 0.05f);
        Input("wait 2");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job15_MusicPicksTheSceneClipAndReplaysIt()
    {
        AudioSource music = Find<MusicDelay>().GetComponent<AudioSource>();
        Assert.Equal("MainMenu", music.clip.name);
        Assert.True(music.isPlaying);
        Input("wait 10");
        // The menu music is still playing after 10 s. Each later scene index must pick its own
        // clip name.
        Assert.True(music.isPlaying);
        foreach ((int scene, string clip) in new[] { (1, "MainLevel"), (2, "BossMusic"), (3, "Credits") })
        {
            Load(scene);
            Assert.Equal(clip, Find<MusicDelay>().GetComponent<AudioSource>().clip.name);
        }
    }

    [Fact]
    public void Job16_PauseStopsTimeShowsTheCanvasAndResumes()
    {
        GameObject canvas = Field<GameObject>(Find<PauseMenu>(), "canvas");
        Input("down escape", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(canvas.activeSelf);
        Input("up escape", "wait 0.1");
        // Escape stops time and shows the canvas. Releasing escape leaves the game paused; only
        // the resume button restores time and hides the canvas.
        Assert.Equal(0, Time.timeScale);
        Input("click resume", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(canvas.activeSelf);
    }

    [Fact]
    public void Job17_TheQuitButtonClosesTheGame()
    {
        Input("click quit");
        // The quit button must set the engine's quit request.
        Assert.True(Engine.QuitRequested);
    }
}
