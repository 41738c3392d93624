/*
 * Drives creatures on the loaded world through frames and checks their animator states, positions
 * and health against where the player stands. Each test calls Play first. It then moves the player
 * (found by its tag) or the creature, and advances time with Do("wait …"), Commands.Frames or the
 * Until helper. Plays reads the current state of an Animator's base layer. Setting
 * mainMenuManager._gameMode before Play makes the world load in creative mode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreatureTests : World
{
    static Transform Player
    {
        // Looked up by tag on every access, not cached, so each use finds the current player
        // object.
        get { return GameObject.FindWithTag("Player").transform; }
    }

    static bool Plays(GameObject creature, string state)
    {
        // Only layer 0 is checked; a state playing on another layer does not count.
        return creature.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    // Runs frames until the condition holds, for at most the given seconds.
    static bool Until(Func<bool> condition, float seconds)
    {
        // The bound counts 30 frames to a second, so 2.5 s allows up to 75 frames. The condition
        // is tested once more after the loop, so a change on the last frame still counts.
        for (int i = 0; i < seconds * 30 && !condition(); i++)
        {
            Commands.Frames(1);
        }
        return condition();
    }

    static float Flat(Vector3 a, Vector3 b)
    {
        // a is a copied Vector3, so levelling its y changes nothing for the caller and leaves only
        // the horizontal distance.
        a.y = b.y;
        return Vector3.Distance(a, b);
    }

    [Fact]
    public void TameCowWalksOnlyWithinThreeUnitsAndWildDeerRunsWithinEight()
    {
        Play();
        GameObject cow = Obj("Cow"), deer = Obj("Deer");
        Vector3 cowAt = cow.transform.position, deerAt = deer.transform.position;
        Do("wait 1");
        // After one second with the player far off, both animals are in otlanma and have moved
        // less than 0.01.
        Assert.True(Plays(cow, "otlanma") && Plays(deer, "otlanma"));
        Assert.True(Vector3.Distance(cowAt, cow.transform.position) < 0.01f);
        Assert.True(Vector3.Distance(deerAt, deer.transform.position) < 0.01f);

        // 2.5 units from the cow, 6 from the deer
        Player.position = new Vector3(1, 5, 12);
        Do("wait 0.5");
        Assert.True(Plays(cow, "yurume") && Plays(deer, "yurume"));
        // In half a second the tame cow covers only 0.05 to 0.5 units, while the deer covers more
        // than 1.
        Assert.InRange(Vector3.Distance(cowAt, cow.transform.position), 0.05f, 0.5f);
        Assert.True(Vector3.Distance(deerAt, deer.transform.position) > 1);
    }

    [Fact]
    public void VillagerWithinSenseDistanceWalksUpSayingHiAndTheEnemyAttacksWithinTwo()
    {
        Play();
        GameObject villager = Obj("Villager"), enemy = Obj("Enemy");
        Player.position = new Vector3(1, 5, 7.5f);
        Do("wait 1");
        Assert.True(Plays(villager, "Walk"));
        // Within a second the villager is walking, is within 4.5 units of the player and shows the
        // hi sprite.
        Assert.True(Vector3.Distance(villager.transform.position, Player.position) < 4.5f);
        Assert.Equal("hi", villager.GetComponentInChildren<SpriteRenderer>().sprite.name);

        // it idles its first 3 s where it stands, 5 units away
        Player.position = enemy.transform.position + new Vector3(0, 0.1f, 5);
        Do("wait 3");
        // 2.05 leaves 0.05 of slack over the attack range of two.
        Assert.True(Vector3.Distance(enemy.transform.position, Player.position) <= 2.05f);
        Assert.True(Plays(enemy, "Attack"));
    }

    [Fact]
    public void WolfComesUpBehindThePlayerAndAttacksWithItsCry()
    {
        Play();
        GameObject wolf = Obj("Wolf");
        Do("wait 3");
        // The wolf needs no move of the player: within 3 s it is 1.5 to 3 units away and
        // attacking.
        Assert.InRange(Vector3.Distance(wolf.transform.position, Player.position), 1.5f, 3f);
        Assert.True(Plays(wolf, "Attack"));
        // its cry on approach lasted 1 s; now only the attack repeats it, every 2 s
        Assert.True(Until(() => wolf.GetComponent<AudioSource>().isPlaying, 2.5f));
    }

    [Fact]
    public void InCreativeModeTheWolfOnlyStopsNearThePlayer()
    {
        // Set before Play, so the world loads already in creative mode.
        mainMenuManager._gameMode = 1;
        Play();
        GameObject wolf = Obj("Wolf");
        Do("wait 3");
        Vector3 at = wolf.transform.position;
        Assert.InRange(Vector3.Distance(at, Player.position), 1.5f, 3f);
        // Until must return false: over 75 frames neither the Attack state nor the cry starts, and
        // the wolf stays within 0.01 of where it stopped.
        Assert.False(Until(() => Plays(wolf, "Attack") || wolf.GetComponent<AudioSource>().isPlaying, 2.5f));
        Assert.True(Vector3.Distance(at, wolf.transform.position) < 0.01f);
    }

    [Fact]
    public void ZombieWalksAlongItsFacingOnlyWithinTenUnitsAndFallsByItsOwnGravity()
    {
        Play();
        Transform zombie = Obj("Zombie").transform;
        Vector3 at = zombie.position;
        Do("wait 1");
        Assert.True(Plays(zombie.gameObject, "otlanma"));
        Assert.True(Vector3.Distance(at, zombie.position) < 0.01f);
        // gravity 20 alone: 2.67 units in half a second
        zombie.position = at + Vector3.up * 5;
        Do("wait 0.5");
        // 2.67 is more than the continuous ½·20·0.5² = 2.5. Fifteen steps of 1/30 s, each adding
        // speed before moving, give 20·(1 + … + 15) / 900 ≈ 2.67.
        Assert.Equal(at.y + 5 - 2.67f, zombie.position.y, 0.05f);

        // The zombie is moved to a spot where it starts walking. Only its travel along its own
        // forward counts, so sideways drift is not measured.
        zombie.position = at = new Vector3(12.5f, 4.91f, 8.5f);
        Do("wait 1");
        Assert.True(Plays(zombie.gameObject, "yurume"));
        // speed 1 unit a second
        Assert.InRange(Vector3.Dot(zombie.position - at, zombie.forward), 0.8f, 1.1f);
    }

    [Fact]
    public void ThirdTapKillsTheZombieAndLeavesMeat()
    {
        Play();
        GameObject zombie = Obj("Zombie");
        zombie.transform.position = new Vector3(8.5f, 4.91f, 8.5f);
        Do(Tap(zombie.transform.position));
        Do(Tap(zombie.transform.position));
        // Two taps leave the zombie's hayvanZeka running and drop nothing.
        Assert.True(zombie.GetComponent<hayvanZeka>().enabled);
        Assert.Null(Obj("Et(Clone)"));

        Do(Tap(zombie.transform.position));
        Assert.False(zombie.GetComponent<hayvanZeka>().enabled);
        Assert.NotNull(Obj("Et(Clone)"));
        // The object is destroyed between 1.8 and 2.1 s after the killing tap.
        Do("wait 1.8");
        Assert.False(zombie == null);
        Do("wait 0.3");
        Assert.True(zombie == null);
    }

    [Fact]
    public void FishSwimsItsWaypointsUntilThePlayerStepsIntoThePond()
    {
        Play();
        Transform fish = Obj("Fish").transform, pond = Obj("Waypoints").transform;
        // 5 s pass before sampling starts.
        Do("wait 5");
        for (int i = 0; i < 3; i++)
        {
            Vector3 at = fish.position;
            Do("wait 1");
            // In each sampled second the fish moves more than 3 units, stays within 8 units of the
            // Waypoints object on the horizontal and keeps more than 2 units from the player.
            Assert.True(Vector3.Distance(at, fish.position) > 3);
            Assert.True(Flat(fish.position, pond.position) < 8);
            Assert.True(Vector3.Distance(fish.position, Player.position) > 2);
        }

        Player.position = new Vector3(12.5f, 3.5f, 12.5f);
        Do("wait 1");
        // Within a second of the player stepping to (12.5, 3.5, 12.5), the fish comes within 2
        // units.
        Assert.True(Vector3.Distance(fish.position, Player.position) < 2);
    }

    [Fact]
    public void DragonFliesItsPathAndAttacksOnlyAfterThirtySeconds()
    {
        Play();
        GameObject dragon = Obj("Dragon");
        Vector3 start = dragon.transform.position;
        // half a unit a frame
        Do("wait 1");
        // More than 10 units in the first second.
        Assert.True(Vector3.Distance(start, dragon.transform.position) > 10);
        Do("wait 28");
        // After 29 s in all, the dragon is neither attacking nor in flight. Until then allows up
        // to 240 frames past the thirty-second mark for the attack.
        Assert.False(Plays(dragon, "attack") || Plays(dragon, "flight"));

        Assert.True(Until(() => Plays(dragon, "attack"), 8));
        Assert.True(Vector3.Distance(dragon.transform.position, Player.position) < 20);
    }

    [Fact]
    public void TappingACreatureBleedsLabelsAndHurtsItByTheWeaponUntilItDiesLeavingMeat()
    {
        Play();
        animalsAI cow = Get<animalsAI>("Cow");
        cow.transform.position = new Vector3(8.5f, 4.61f, 8.5f);
        Do(Tap(cow.transform.position));
        Assert.NotNull(Obj("Kan(Clone)"));
        Assert.Equal("-1", Obj("HasarCanvas(Clone)").GetComponentInChildren<Text>().text);
        // The first bare-handed tap spills a Kan(Clone), shows -1 and takes _can from 10 to 9.
        Assert.Equal(9, cow._can);

        // the sword's power is 4
        Do("call kilic silahSec", Tap(cow.transform.position));
        // 9 - 4 = 5 with the sword.
        Assert.Equal(5, cow._can);
        Assert.Null(Obj("Et(Clone)"));
        // with the movement stick held, the tap is the second touch
        Do("axis Horizontal 0.05", Tap(cow.transform.position));
        // This third tap destroys the cow and leaves an Et(Clone).
        Assert.True(cow == null);
        Assert.NotNull(Obj("Et(Clone)"));
    }

    [Fact]
    public void DamageLabelTurnsToFaceThePlayerEachFrame()
    {
        Play();
        Transform cow = Obj("Cow").transform;
        cow.position = new Vector3(8.5f, 4.61f, 8.5f);
        Do(Tap(cow.position));
        Transform label = Obj("HasarCanvas(Clone)").transform;
        foreach (Vector3 p in new[] { new Vector3(5, 5, 9), new Vector3(12, 5, 6) })
        {
            Player.position = p;
            Commands.Frames(1);
            // 0.999 allows about 2.6 degrees between the label's forward and the direction to the
            // player, checked one frame after each move.
            Assert.True(Vector3.Dot(label.forward, (p - label.position).normalized) > 0.999f);
        }
    }
}
