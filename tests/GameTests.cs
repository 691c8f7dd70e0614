/*
 * Plays the Game scene through typed commands and checks flight, firing, overheat, enemy waves,
 * hits, pickups, the boss and scrolling scenery by finding objects by name, by tag and by the bars
 * on show. The Play base constructor starts the host first, then this class's constructor starts
 * the game, so each test begins in the Game scene with the player present. Most tests call
 * KeepSafe first, so the only damage is from threats that the test moves onto the player.
 * WaitForCapture and Capture poll the capture bar in 0.2 s steps and are shared by the boss tests.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : Play
{
    /// <summary>
    /// Runs after the Play constructor has started the host, so clicking Play and waiting 0.1 s
    /// puts every test in the Game scene.
    /// </summary>
    public GameTests() => StartGame();

    [Fact]
    public void FlightMovesTiltsEasesBackAndStaysInBounds()
    {
        // After half a second of D and W, z must be -3, x between 4.5 and 5 and y still 5. The
        // roll must read 345 to 348 degrees, which is a tilt of 12 to 15 degrees the other way.
        Do("hold D,W 0.5");
        Assert.Equal(-3f, Player.position.z, 2);
        Assert.InRange(Player.position.x, 4.5f, 5f);
        Assert.Equal(5f, Player.position.y, 4);
        Assert.InRange(Player.rotation.eulerAngles.z, 345f, 348f);
        // A second with no keys lets the roll ease back to within half a degree of level, which
        // eulerAngles reports as near 0 or near 360.
        Do("wait 1");
        Assert.True(Player.rotation.eulerAngles.z < 0.5f || Player.rotation.eulerAngles.z > 359.5f);
        // One unit inside the corner, holding on must stop exactly at x 20 and z 12 without
        // overshooting.
        Player.position = new Vector3(19f, 5f, 11f);
        Do("hold D,W 0.5");
        Assert.Equal(20f, Player.position.x);
        Assert.Equal(12f, Player.position.z);
        // The opposite corner clamps at -20 and -12, so the box is symmetric about the origin.
        Player.position = new Vector3(-19f, 5f, -11f);
        Do("hold A,S 0.5");
        Assert.Equal(-20f, Player.position.x);
        Assert.Equal(-12f, Player.position.z);
    }

    [Fact]
    public void SpaceFiresOneShotThatFliesAndIsRemovedPastTheBounds()
    {
        // Holding Space for 0.2 s must print one fire sound at volume 1 and spawn exactly one
        // shot, so holding does not fire each frame; the heat bar reads 1 after that single shot.
        var heard = Heard("hold Space 0.2");
        Assert.Contains("[sound] fire at volume 1", heard);
        var shot = Assert.Single(Spawned("Player Projectile"));
        Assert.True(GameObject.Find("Fire").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(1f, Bar("Overheat"));
        float z = shot.transform.position.z;
        Do("wait 0.5");
        // The shot is expected to move 31 steps of 20/60 each, about 10.33 units in half a second,
        // checked to one decimal place.
        Assert.Equal(z + 31 * 20f / 60f, shot.transform.position.z, 1);
        Do("wait 1.5");
        // Unity's overloaded == makes a destroyed object compare equal to null, so this checks
        // that the shot was removed once it left the bounds.
        Assert.True(shot == null);
    }

    [Fact]
    public void OverheatCoolsEverySevenTenthsAndLocksTheGunAtTenForTenSeconds()
    {
        KeepSafe();
        // Two shots give heat 2. Nothing has cooled at 0.6 s, one unit has cooled by 0.8 s and
        // both by 1.5 s, which fits cooling ticks 0.7 s apart.
        Do("hold Space 0", "hold Space 0", "wait 0.6");
        Assert.Equal(2f, Bar("Overheat"));
        Do("wait 0.2");
        Assert.Equal(1f, Bar("Overheat"));
        Do("wait 0.7");
        Assert.Equal(0f, Bar("Overheat"));

        // Twelve presses with no waits in between; the count check below shows that only ten shots
        // spawn, so the gun locks once heat reaches ten.
        for (int i = 0; i < 12; i++)
        {
            Do("hold Space 0");
        }
        var overheat = GameObject.Find("GameManager").GetComponent<OverheatManager>();
        Assert.True(overheat.overheated);
        Assert.True(GameObject.Find("Overheat Effect").GetComponent<ParticleSystem>().isPlaying);
        // The spawned count plus two must equal twelve, so exactly ten shots exist.
        Assert.Equal(12, Spawned("Player Projectile").Length + 2);
        Do("wait 0.5");
        Assert.Equal(10f, Bar("Overheat"));
        Do("wait 1.5");
        // Later in the lockout the bar falls by one unit in a second, slower than the 0.7 s
        // cooling of normal play.
        float heat = Bar("Overheat").Value;
        Do("wait 1");
        Assert.Equal(heat - 1f, Bar("Overheat"));
        // A press 9.5 s into the lockout still fires nothing. After 0.7 s more, past ten seconds
        // in all, the lock and its effect end and a press fires again.
        Do("wait 6.5", "hold Space 0");
        Assert.Empty(Spawned("Player Projectile"));
        Do("wait 0.7");
        Assert.False(overheat.overheated);
        Assert.False(GameObject.Find("Overheat Effect").GetComponent<ParticleSystem>().isPlaying);
        Do("hold Space 0");
        Assert.Single(Spawned("Player Projectile"));
    }

    [Fact]
    public void EnemiesComeFromTheSideAndTheTopMoveFireAndLeaveTheBox()
    {
        KeepSafe();
        // After 2 s there is one enemy from the top and one from a side, each starting 22 units
        // out: on z for the top one and on x for the side one.
        Do("wait 2");
        var top = Assert.Single(Spawned("Enemy Top"));
        var side = Spawned("Enemy Left").Concat(Spawned("Enemy Right")).Single();
        Assert.Equal(22f, top.transform.position.z, 0);
        Assert.Equal(22f, Mathf.Abs(side.transform.position.x), 0);
        // One second later both are 5 units closer, about 5 units per second.
        Do("wait 1");
        Assert.Equal(17f, top.transform.position.z, 0);
        Assert.Equal(17f, Mathf.Abs(side.transform.position.x), 0);
        // Two enemy shots must share the top enemy's x to within 0.01 after its first second.
        Assert.Equal(2, Spawned("Enemy Projectile").Count(shot => Mathf.Abs(shot.transform.position.x - top.transform.position.x) < 0.01f));
        // Moving both enemies 26 units out, beyond the box, must remove them within 0.1 s.
        side.transform.position = new Vector3(-26f, 5f, 0f);
        top.transform.position = new Vector3(0f, 5f, -26f);
        Do("wait 0.1");
        Assert.True(side == null && top == null);
        // The first pickup appears between 6.8 and 7.1 s of play.
        Do("wait 3.7");
        Assert.Empty(Spawned("Collectible"));
        Do("wait 0.3");
        Assert.Single(Spawned("Collectible"));
    }

    [Fact]
    public void AHitEnemyLosesItsOwnHpExplodesAndScoresTen()
    {
        // Without KeepSafe the player keeps its start position. The first enemy is put 4 units
        // further along z, the way shots fly, so one shot reaches it within 0.3 s.
        Do("wait 2");
        var target = Tagged("Enemy")[0];
        var other = Tagged("Enemy")[1];
        target.transform.position = Player.position + new Vector3(0f, 0f, 4f);
        var heard = Heard("hold Space 0", "wait 0.3");
        Assert.True(target == null);
        // The destroyed enemy's bar reads 0 while the other enemy's bar stays at 100, so a hit
        // empties only the bar of the enemy that was struck.
        Assert.Equal(0f, target.GetComponent<DestroyCollision>().hpBar.value);
        Assert.Equal(100f, other.GetComponent<DestroyCollision>().hpBar.value);
        Assert.Empty(Spawned("Player Projectile"));
        Assert.Single(Spawned("Explosion"));
        Assert.Contains("[sound] hit", heard);
        Assert.Contains("[sound] explosion", heard);
        Assert.Equal("Score: 10", Text("Score"));
    }

    [Fact]
    public void EachHitCostsTwentyHpAndTheFifthKillsAndRestartsTheGame()
    {
        KeepSafe();
        // After 3.1 s there are at least five enemies and enemy shots. Each in turn is moved onto
        // the player and must vanish within one step, costing 20 HP.
        Do("wait 3.1");
        var threats = Tagged("Enemy").Concat(Tagged("ProjectileEnemy")).Take(5).ToArray();
        Assert.Equal(5, threats.Length);
        for (int hit = 1; hit <= 5; hit++)
        {
            threats[hit - 1].transform.position = Player.position;
            Do("wait 0");
            Assert.True(threats[hit - 1] == null);
            Assert.Equal(100f - 20f * hit, Bar("HP"));
        }
        // Every hit leaves one SmokeHit. The fifth hit, at 0 HP, removes the player and shows the
        // death text.
        Assert.Equal(5, Spawned("SmokeHit").Length);
        Assert.Null(GameObject.Find("Player"));
        Assert.Equal("You died", Text("Died"));
        // The restart happens at 5 s: the Score Manager survives 4.9 s and is gone at 5.0, when a
        // fresh Game scene has the player back at 100 HP.
        var scoreManager = GameObject.Find("Score Manager");
        Do("wait 4.9");
        Assert.True(scoreManager != null);
        Do("wait 0.1");
        Assert.True(scoreManager == null);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Null(Text("Died"));
        Assert.Equal(100f, Bar("HP"));
    }

    [Fact]
    public void APickupSpinsThenGivesFiftyPointsAndTwentyHpNeverAboveAHundred()
    {
        KeepSafe();
        Do("wait 7");
        var pickup = Assert.Single(Spawned("Collectible"));
        // The copy, placed at x 10, is used in the second half of the test.
        var spare = Object.Instantiate(pickup, new Vector3(10f, 5f, 0f), Quaternion.identity);
        float turn = pickup.transform.rotation.eulerAngles.y;
        Do("wait 0.5");
        // The pickup must turn 31 steps of 20/60 degrees about y, about 10.33 degrees in half a
        // second.
        Assert.Equal(turn + 31 * 20f / 60f, pickup.transform.rotation.eulerAngles.y, 1);
        // An enemy hit drops HP to 80 first, so the pickup's 20 HP heal brings it exactly back to
        // 100.
        Tagged("Enemy")[0].transform.position = Player.position;
        Do("wait 0");
        Assert.Equal(80f, Bar("HP"));
        pickup.transform.position = Player.position;
        var heard = Heard("wait 0");
        Assert.True(pickup == null);
        Assert.Equal("Score: 50", Text("Score"));
        Assert.Equal(100f, Bar("HP"));
        Assert.Contains("[sound] collect", heard);
        Assert.Single(Spawned("CollectibleCollect"));

        // The copy is collected at full HP, and the next hit leaves 80 rather than 100, so the
        // heal did not go above 100; the score still rises by 50 to 100.
        spare.transform.position = Player.position;
        Do("wait 0");
        Tagged("Enemy")[0].transform.position = Player.position;
        Do("wait 0");
        Assert.Equal("Score: 100", Text("Score"));
        Assert.Equal(80f, Bar("HP"));
    }

    [Fact]
    public void TheBossStopsTheWavesSendsUnitsAcrossAndTwoCapturesKillIt()
    {
        KeepSafe();
        // With two units per spawn, the wave count that WaitForCapture returns can be checked
        // against 2.
        GameObject.Find("GameManager").GetComponent<JohnBossTime>().unitsPerSpawn = 2;
        // The boss bar appears between 14.8 and 15.1 s of play.
        Do("wait 14.8");
        Assert.Null(Bar("Boss HP"));
        Do("wait 0.3");
        Assert.Equal(100f, Bar("Boss HP"));
        // The enemies present when the boss starts are saved. Ten seconds later every enemy that
        // is not a boss unit must be one of them, so no new waves spawn during the boss.
        var waves = Tagged("Enemy");
        Do("wait 10");
        Assert.All(Tagged("Enemy").Where(e => e.name != "Boss Unit(Clone)"), e => Assert.Contains(e, waves));
        // The rightmost unit must move toward smaller x: 13 steps of 25/60 in 0.2 s, about 5.42
        // units.
        var unit = Spawned("Boss Unit").OrderBy(u => u.transform.position.x).Last().transform;
        float x = unit.position.x;
        Do("wait 0.2");
        Assert.Equal(x - 13 * 25f / 60f, unit.position.x, 1);

        // The first capture must halve boss HP to 50, hide the capture bar and add 50 to the
        // score.
        int wave = Capture();
        Assert.Equal(50f, Bar("Boss HP"));
        Assert.Null(Bar("Capture"));
        Assert.Equal("Score: 50", Text("Score"));
        // Boss units keep coming 1.6 s after a capture, and the largest wave seen must equal
        // unitsPerSpawn.
        Do("wait 1.6");
        Assert.NotEmpty(Spawned("Boss Unit"));
        wave = Math.Max(wave, WaitForCapture());
        Assert.Equal(2, wave);
        Do("wait 1.6");
        // The second capture ends the boss: its units, its bar and the Boss object are gone, and
        // the score rises by 550 to 600.
        Capture();
        Assert.Empty(Spawned("Boss Unit"));
        Assert.Null(Bar("Boss HP"));
        Assert.Null(GameObject.Find("Boss"));
        Assert.Equal("Score: 600", Text("Score"));
        // Ordinary waves must start again within 2.5 s after the boss.
        Do("wait 2.5");
        Assert.NotEmpty(Tagged("Enemy").Where(e => e.name != "Boss Unit(Clone)"));
    }

    [Fact]
    public void MissingTheSafePickupInFiveSecondsKillsThePlayer()
    {
        KeepSafe();
        // Waiting 15 s and then for the capture bar brings up the safe pickup, which this test
        // leaves alone.
        Do("wait 15");
        WaitForCapture();
        Assert.Single(Spawned("Safe Collectible"));
        // The player survives 4 s without the pickup but not 5.1 s, and 5 s after dying the game
        // restarts with no boss bar.
        Do("wait 4");
        Assert.NotNull(GameObject.Find("Player"));
        Do("wait 1.1");
        Assert.Null(GameObject.Find("Player"));
        Assert.Equal("You died", Text("Died"));
        Do("wait 5");
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Null(Bar("Boss HP"));
    }

    /// <summary>
    /// Stage 1 runs its 20 waves; then the capture bar shows. Returns the most boss units seen
    /// past x 10, where only the newest wave stands, since waves come at least 0.5 s apart.
    /// </summary>
    static int WaitForCapture()
    {
        int wave = 0;
        // Polls at most 200 times, 40 s of play, and stops as soon as the capture bar shows; the
        // assert after the loop fails the test if the bar never appeared.
        for (int i = 0; i < 200 && Bar("Capture") == null; i++)
        {
            Do("wait 0.2");
            // Keeps the largest count seen over all polls.
            wave = Math.Max(wave, Spawned("Boss Unit").Count(u => u.transform.position.x > 10f));
        }
        Assert.NotNull(Bar("Capture"));
        return wave;
    }

    static int Capture()
    {
        // Moving the only safe pickup onto the player and stepping once makes one capture. Returns
        // the wave count from the wait.
        int wave = WaitForCapture();
        Spawned("Safe Collectible").Single().transform.position = Player.position;
        Do("wait 0");
        return wave;
    }

    [Fact]
    public void TheSceneryScrollsTheBackdropScrollsAndThePropellerTurns()
    {
        KeepSafe();
        var propeller = GameObject.Find("Propeller").transform;
        float turn = propeller.rotation.eulerAngles.z;
        Do("wait 0.5");
        // The propeller must turn 31 steps of 120/60 degrees about z, about 62 degrees in half a
        // second.
        Assert.Equal(turn + 31 * 120f / 60f, propeller.rotation.eulerAngles.z, 1);
        var piece = Spawned("Rock").Concat(Spawned("Tree")).First();
        float z = piece.transform.position.z;
        // A scenery piece starts between z 1 and 22. Over one second it must move 61 steps of
        // 15/60 toward smaller z, about 15.25 units.
        Assert.InRange(z, 16f - 15f, 22f);
        Do("wait 1");
        Assert.Equal(z - 61 * 15f / 60f, piece.transform.position.z, 1);
        Do("wait 2.5");
        Assert.True(piece == null);
        // The backdrop's main texture offset on y must equal -0.1 times Time.time, a scroll of 0.1
        // texture units per second.
        var offset = GameObject.Find("Backdrop").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
        Assert.Equal(-Time.time * 0.1f, offset.y, 3);
    }
}
