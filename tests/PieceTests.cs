/*
 * Tests each level piece by firing shots and sending contacts: hit A B reports a collision between
 * A and B, and enter A B a trigger entry. Stub bodies never move, so objects stay where they are
 * made and tests read velocities instead of paths. Timed effects are checked by splitting waits
 * around the moment they must appear, and fields such as maxBox, switcher and counter are set on
 * the live level to pick a case.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PieceTests
{
    /// <summary>
    /// Each call fires one new shot before running its commands.
    /// </summary>
    static string Shot(string commands) => Game.Then("click Fire\n" + commands);

    [Fact]
    public void TheGunTurnsTowardTheTouchAndTheAimLineStopsAtTheFirstCollider()
    {
        // Touching to the right turns the gun, and the aim line runs from the muzzle to the first
        // collider in line, here at x 7.5.
        Game.Play(Game.ToGame + "touch 1500 216\nwait 0.1");
        var gun = GameObject.Find("Gun").transform;
        // positions is the LineRenderer's own list, which SetPosition changes in place, so this
        // reference shows later updates without a new lookup.
        var line = Game.Get<LineRenderer>("AimLine").positions;
        var angle = gun.eulerAngles.z;
        Assert.Equal(GameObject.Find("Muzzle").transform.position, line[0]);
        Assert.Equal(7.5, line[1].x, 3);

        // Touching on the other side turns the gun and leaves the aim line with both ends at one
        // point.
        Game.Then("touch 100 216\nwait 0.1");
        // Angles are compared to one decimal place.
        Assert.NotEqual(angle, gun.eulerAngles.z, 1);
        Assert.Equal(line[0], line[1]);

        angle = gun.eulerAngles.z;
        // After release, a touch made while paused must not turn the gun once the game resumes.
        Game.Then("release\nclick Pause\ntouch 1500 216\nclick Pause\nwait 0.1");
        Assert.Equal(angle, gun.eulerAngles.z);
    }

    [Fact]
    public void ThreeShotsCountDownThenOnlyAnEmptyClickAndThePickupRefills()
    {
        Game.Play(Game.ToGame);
        // Four Fire clicks: three shots, one per battery icon, then the fourth only plays the
        // empty sound.
        var screen = Shot("click Fire\nclick Fire\nclick Fire");
        var shot = GameObject.Find("Shot(Clone)");
        // Bodies do not move in the stub, so the shot is still at the muzzle, carrying its launch
        // velocity of 15 along x.
        Assert.Equal(GameObject.Find("Muzzle").transform.position, shot.transform.position);
        Assert.Equal(new Vector2(15, 0), shot.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(3, Regex.Matches(screen, "created Shot").Count);
        Assert.Contains("BatteryIcon3: inactive\nLevel(Clone)/GunBase/BatteryIcon2: active", screen);
        Assert.Contains("BatteryIcon2: inactive\nLevel(Clone)/GunBase/BatteryIcon1: active", screen);
        Assert.Contains("BatteryIcon1: inactive", screen);
        Assert.EndsWith("Gun: plays empty\n", screen);

        // The shot entering the pickup removes it and refills the gun to three.
        screen = Game.Then("enter Shot(Clone) BatteryPickup");
        Assert.Contains("destroyed Level(Clone)/BatteryPickup\nLevel(Clone)/GunBase/BatteryIcon3: active", screen);
        Assert.Equal(3, Game.Get<gunScript>("Gun").bulletCounter);
    }

    [Fact]
    public void AShotSparksOffTwoWallsAndEndsOnItsThirdHit()
    {
        Game.Play(Game.ToGame);
        // Two wall hits give two sparks that last past 1.9 s but are gone by 2.1 s, while the shot
        // lives on.
        var screen = Shot("hit Shot(Clone) Wall1\nhit Shot(Clone) Wall2\nwait 1.9");
        Assert.Equal(2, Regex.Matches(screen, "created Spark").Count);
        Assert.DoesNotContain("destroyed", screen);
        Assert.Equal(2, Regex.Matches(Game.Then("wait 0.2"), "destroyed Spark").Count);
        // The third hit makes the last spark and ends the shot.
        Assert.Contains("created LastSpark(Clone)\ndestroyed Shot(Clone)", Game.Then("hit Shot(Clone) Wall1"));

        // A box hit counts toward the three but makes no spark, so this shot leaves one spark plus
        // its last spark, which is gone within 1.1 s.
        screen = Shot("hit Shot(Clone) Box2\nhit Shot(Clone) Wall1\nhit Shot(Clone) Wall1\nwait 1.1");
        Assert.Single(Regex.Matches(screen, "created Spark"));
        Assert.Contains("destroyed LastSpark(Clone)", screen);
    }

    [Fact]
    public void TheLampBoxLightsAndUnlightsTheGateLamps()
    {
        Game.Play(Game.ToGame);
        var lamp2 = Game.Get<gateLambScript>("Lamp2");
        // maxBox 2 keeps Lamp2 unlit by the Box1 hit alone.
        lamp2.maxBox = 2;
        var screen = Shot("hit Shot(Clone) Box1");
        Assert.Contains("Box1: trigger isOpen\nLevel(Clone)/Lamp1: plays lamp\nLevel(Clone)/Lamp1: trigger isWork", screen);
        Assert.False(lamp2.isOn);
        // With switcher set to 1, the Box2 hit that follows leaves Lamp2 lit.
        Game.Get<electricBox>("Box2").switcher = 1;
        Game.Then("hit Shot(Clone) Box2");
        Assert.True(lamp2.isOn);

        // Hitting Box1 again closes it and turns Lamp2 off with the unlit sprite, while Lamp1
        // stays on.
        screen = Game.Then("hit Shot(Clone) Box1");
        Assert.Contains("Box1: trigger isClose\nLevel(Clone)/Lamp2: trigger isWork\nLevel(Clone)/Lamp2: sprite lambOff", screen);
        Assert.True(Game.Get<gateLambScript>("Lamp1").isOn);
        Assert.False(lamp2.isOn);
    }

    [Fact]
    public void BoxesDriveTheDoorTheStopperAndTheLaser()
    {
        Game.Play(Game.ToGame);
        var door = Game.Get<BoxCollider2D>("DoorTop");
        var stopper = Game.Get<BoxCollider2D>("Stopper");
        // Box2 opens both door halves and turns off their colliders; its next hit closes them and
        // turns the colliders back on.
        Assert.Contains("DoorTop: trigger isOpen\nLevel(Clone)/Door/DoorBottom: trigger isOpen", Shot("hit Shot(Clone) Box2"));
        Assert.False(door.enabled || Game.Get<BoxCollider2D>("DoorBottom").enabled);
        Assert.Contains("DoorTop: trigger isClose", Game.Then("hit Shot(Clone) Box2"));
        Assert.True(door.enabled);

        // The stopper's collider stays on through 0.45 s of opening and is off by 0.55 s; closing
        // turns it on at once.
        Assert.Contains("Stopper: trigger isOpen", Shot("hit Shot(Clone) Box3\nwait 0.45"));
        Assert.True(stopper.enabled);
        Game.Then("wait 0.1");
        Assert.False(stopper.enabled);
        Assert.Contains("Stopper: trigger isClose", Game.Then("hit Shot(Clone) Box3"));
        Assert.True(stopper.enabled);

        // The beam goes off within the first two Box4 hits and comes back on with the third.
        Assert.Contains("Electrode/Beam: inactive", Shot("hit Shot(Clone) Box4\nhit Shot(Clone) Box4"));
        Assert.Contains("Electrode/Beam: active", Game.Then("hit Shot(Clone) Box4"));
    }

    [Fact]
    public void TheLeverFlipsOnItsFreeSideAndDrivesItsDevice()
    {
        Game.Play(Game.ToGame);
        // RightSW flips handle and lever and, with counter 0, turns the beam off; a second RightSW
        // hit does nothing.
        var screen = Shot("hit Shot(Clone) RightSW");
        Assert.Contains("Lever/Handle: trigger isRw\nLevel(Clone)/Lever: trigger isRW\nLevel(Clone)/Electrode/Beam: inactive", screen);
        Assert.DoesNotContain("trigger", Game.Then("hit Shot(Clone) RightSW"));

        // counter picks the device: with 1, LeftSW flips the lever back and opens the door.
        Game.Get<switcherParent>("Lever").counter = 1;
        screen = Game.Then("hit Shot(Clone) LeftSW");
        Assert.Contains("Lever/Handle: trigger isSw\nLevel(Clone)/Lever: trigger isSW", screen);
        Assert.Contains("DoorTop: trigger isOpen", screen);

        // With the lever now on the left, LeftSW does nothing and only RightSW flips it, so one
        // handle trigger shows, and counter 2 opens the stopper.
        Game.Get<switcherParent>("Lever").counter = 2;
        screen = Shot("hit Shot(Clone) LeftSW\nhit Shot(Clone) RightSW");
        Assert.Single(Regex.Matches(screen, "Handle: trigger"));
        Assert.Contains("Stopper: trigger isOpen", screen);
    }

    [Fact]
    public void AShotLightsTheFuseOnceAndTheExplosionBlowsABarrel()
    {
        Game.Play(Game.ToGame);
        // Two bomb hits light the fuse once; the explosion has not come at 2.5 s but has by 2.65
        // s, and the bomb goes with it.
        var screen = Shot("hit Shot(Clone) Bomb\nhit Shot(Clone) Bomb\nwait 2.5");
        Assert.Contains("Bomb/Fuse: active\nLevel(Clone)/Bomb/Fuse: plays fuse", screen);
        Assert.Single(Regex.Matches(screen, "Bomb: trigger isWork"));
        Assert.DoesNotContain("Explosion", screen);
        Assert.Contains("created Explosion(Clone)\ndestroyed Level(Clone)/Bomb", Game.Then("wait 0.15"));

        // The explosion's collider is still on about 0.3 s in; 0.1 s later an entry gets no
        // contact, and the explosion is gone 0.6 s after that.
        Assert.Contains("Barrel: trigger isExplode", Game.Then("enter Explosion(Clone) Barrel\nwait 0.3"));
        Assert.True(Game.Get<CircleCollider2D>("Explosion(Clone)").enabled);
        Assert.Contains("no contact", Game.Then("wait 0.1\nenter Explosion(Clone) Saw"));
        Assert.Contains("destroyed Explosion(Clone)", Game.Then("wait 0.6"));
    }

    [Fact]
    public void TheSpringThrowsABombUpAndAnExplosionFusesAndPushesIt()
    {
        Game.Play(Game.ToGame);
        var bomb = Game.Get<Rigidbody2D>("Bomb");
        // A falling bomb with sideways speed is thrown straight up: the spring zeroes x and gives
        // a positive y.
        bomb.velocity = new Vector2(3, -5);
        Assert.Contains("Spring: trigger isWork", Game.Then("hit Bomb Spring"));
        Assert.Equal(0, bomb.velocity.x);
        Assert.True(bomb.velocity.y > 0);

        var thrown = bomb.velocity;
        // At 30 frames per second a second spring hit must leave the velocity exactly as the first
        // throw set it.
        Application.targetFrameRate = 30;
        Game.Then("hit Bomb Spring");
        Assert.Equal(thrown, bomb.velocity);
        var screen = Shot("hit Shot(Clone) Barrel\nenter Explosion(Clone) Bomb");
        Vector2 away = bomb.transform.position - GameObject.Find("Explosion(Clone)").transform.position;
        var push = bomb.velocity - thrown;
        Assert.Contains("Bomb: trigger isWork", screen);
        // A positive dot product of the velocity change and the vector from explosion to bomb
        // means the push points away; a bomb 2 to the right pushed by (4, 1) gives 8 > 0.
        Assert.True(push.x * away.x + push.y * away.y > 0);
    }

    [Fact]
    public void AShotOrASawBlowsABarrelIntoParts()
    {
        Game.Play(Game.ToGame);
        // The shot ends at the barrel, which explodes at once and loses its collider; its parts
        // appear between 0.1 s and 0.15 s, flying left and up, and the barrel goes within the next
        // second.
        var screen = Shot("hit Shot(Clone) Barrel\nwait 0.1");
        Assert.Contains("destroyed Shot(Clone)\nLevel(Clone)/Barrel: trigger isExplode\ncreated Explosion(Clone)", screen);
        Assert.False(Game.Get<BoxCollider2D>("Barrel").enabled);
        Assert.DoesNotContain("BarrelParts", screen);
        Assert.Contains("created BarrelParts(Clone)", Game.Then("wait 0.05"));
        Assert.True(Game.Get<Rigidbody2D>("Part1").velocity.x < 0);
        Assert.True(Game.Get<Rigidbody2D>("Part3").velocity.y > 0);
        Assert.Contains("destroyed Level(Clone)/Barrel", Game.Then("wait 1"));

        Game.Play(Game.ToGame);
        // A saw hitting a barrel is destroyed and sets the barrel off.
        Assert.Contains("destroyed Level(Clone)/Saw\nLevel(Clone)/Barrel: trigger isExplode", Game.Then("hit Saw Barrel"));
    }

    [Fact]
    public void AShotStartsTheSawWhichRunsThenBreaks()
    {
        Game.Play(Game.ToGame);
        var saw = Game.Get<Rigidbody2D>("Saw");
        // Timeline from the hit: kinematic at 0.85 s, motor open and driven at 9 along x by 0.95
        // s, still running at 4.85 s, broken by 5.05 s, destroyed within 3 s more.
        var screen = Shot("hit Shot(Clone) Saw\nwait 0.85");
        Assert.Contains("destroyed Shot(Clone)", screen);
        Assert.True(saw.isKinematic);
        Assert.Contains("Saw/Motor: sprite openMotor", Game.Then("wait 0.1"));
        Assert.False(saw.isKinematic);
        Assert.Equal(new Vector2(9, 0), saw.velocity);
        Assert.DoesNotContain("isLast", Game.Then("wait 3.9"));
        Assert.Contains("Saw: trigger isLast\nLevel(Clone)/Saw/Motor: sprite brokenMotor", Game.Then("wait 0.2"));
        Assert.Contains("destroyed Level(Clone)/Saw", Game.Then("wait 3"));

        Game.Play(Game.ToGame);
        // At 30 frames per second the saw's running speed is still 9.
        Application.targetFrameRate = 30;
        Shot("hit Shot(Clone) Saw\nwait 1");
        Assert.Equal(new Vector2(9, 0), Game.Get<Rigidbody2D>("Saw").velocity);

        Game.Play(Game.ToGame);
        // The first shot starts the saw; a barrel explosion reaching it within the next second
        // breaks it before its motor ever opens.
        screen = Shot("hit Shot(Clone) Saw") + Shot("hit Shot(Clone) Barrel\nenter Explosion(Clone) Saw\nwait 1");
        Assert.Contains("Saw: trigger isLast", screen);
        Assert.DoesNotContain("openMotor", screen);
    }

    [Fact]
    public void APowerCentreBreaksOnceAndItsDeviceActs()
    {
        Game.Play(Game.ToGame);
        // A running saw hitting the power centre twice breaks it once: one isLast, one explosion,
        // the broken sprite, the beam off and its animator disabled.
        var screen = Shot("hit Shot(Clone) Saw\nwait 1\nhit Saw PowerCenter\nhit Saw PowerCenter");
        Assert.Single(Regex.Matches(screen, "Saw: trigger isLast"));
        Assert.Single(Regex.Matches(screen, "created Explosion"));
        Assert.Contains("PowerCenter: sprite brokenPower\nLevel(Clone)/Electrode/Beam: inactive", screen);
        Assert.False(Game.Get<Animator>("PowerCenter").enabled);

        Game.Play(Game.ToGame);
        // objSwitcher 1 with the door as workingObject makes the break play the door instead; two
        // explosion entries still break it once.
        var power = Game.Get<powerCenter>("PowerCenter");
        (power.objSwitcher, power.workingObject) = (1, GameObject.Find("Door"));
        screen = Shot("hit Shot(Clone) Barrel\nenter Explosion(Clone) PowerCenter\nenter Explosion(Clone) PowerCenter");
        Assert.Contains("PowerCenter: sprite brokenPower\nLevel(Clone)/Door: plays door", screen);
        Assert.Single(Regex.Matches(screen, "brokenPower"));
    }
}
