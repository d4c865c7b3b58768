/*
 * Builds each scene's objects when it loads and wires every script's fields and button actions to
 * them. Register gives the builders to EngineHost under indexes 0, 1 and 2. Each builder makes
 * top-level objects by name so that lookups by name find them. The level, star and explosion
 * templates are built on the first game load and taken out of the scene as prefabs. Static fields
 * keep the level and star templates so later loads reuse them. Piece spaces level pieces out using
 * the shared slot counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The builders of the three scenes, in the engine's place: each makes what its scripts look up.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Kept across loads: Load destroys only objects still in the scene list, and Prefab removed
    /// these. The ?? checks in Game therefore reuse them instead of building them again.
    /// </summary>
    static GameObject levelPrefab, starPrefab;
    /// <summary>
    /// Index of the next Piece, reset by Level; it sets each piece's place in the grid.
    /// </summary>
    static int slot;

    public static void Register()
    {
        EngineHost.Register(0, MainMenu);
        EngineHost.Register(1, LevelMenu);
        EngineHost.Register(2, Game);
    }

    static void MainMenu()
    {
        var menu = Obj("Menu");
        // The buttons below bind to this instance's methods, so the script must exist before them.
        var script = menu.AddComponent<mainMenu>();
        Audio(menu, "menuMusic");
        menu.AddComponent<reklamScripti>();
        var canvas = Obj("Canvas");
        Btn("Play", canvas, script.playGame);
        Btn("More", canvas, script.moreBut);
        Btn("Exit", canvas, script.exitGame);
        Btn("Help", canvas, script.helpButton);
        script.musicButton = Btn("Music", canvas, script.setMusic);
        script.soundButton = Btn("Sound", canvas, script.setSound);
        Obj("Cover", canvas).SetActive(false);
        script.helpPanel = Obj("HelpPanel", canvas);
        script.turkishView = Obj("TurkishView", script.helpPanel);
        // Cover and HelpPanel start hidden, the panel only after its children are added; of the
        // two views only EnglishView starts active.
        script.turkishView.SetActive(false);
        script.englishView = Obj("EnglishView", script.helpPanel);
        // Each lambda passes a language index: 0 for Turkish, 1 for English.
        Btn("Turkish", script.helpPanel, () => script.langBut(0));
        Btn("English", script.helpPanel, () => script.langBut(1));
        script.helpPanel.SetActive(false);
        script.myCanvas = canvas;
        script.changeObj = Transition();
        (script.musicOn, script.musicOff, script.soundOn, script.soundOff) = Icons();
    }

    static void LevelMenu()
    {
        var levelMenu = Obj("LevelMenu");
        var script = levelMenu.AddComponent<levelMenuScript>();
        Audio(levelMenu, "menuMusic");
        var canvas = Obj("Canvas");
        Btn("Back", canvas, script.backMenu);
        var grid = Obj("Levels", canvas);
        Obj("Cover", canvas).SetActive(false);
        script.buttonList = new List<Button>();
        // Eighteen buttons named 1 to 18, each starting non-interactable with a Text child and a
        // Lock child.
        for (int i = 1; i <= 18; i++)
        {
            // A copy is made on each pass because every lambda would otherwise share i. Button 1
            // calls playGame(0) and button 18 calls playGame(17).
            int level = i - 1;
            var button = Btn("" + i, grid, () => script.playGame(level));
            button.interactable = false;
            Obj("Text", button.gameObject).AddComponent<Text>();
            Obj("Lock", button.gameObject);
            script.buttonList.Add(button);
        }
        script.myCanvas = canvas;
        script.changeObj = Transition();
    }

    static void Game()
    {
        // Tagged MainCamera so that Camera.main finds it. At z -10, its ScreenToWorldPoint maps
        // pixel (960, 540) to world (0, 0, -10 plus the given z).
        var camera = Obj("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        var manager = camera.AddComponent<GameManager>();
        Audio(camera, "gameMusic");
        camera.AddComponent<gameMenuReklam>();
        Obj("Background", camera).AddComponent<SpriteRenderer>();
        var canvas = Obj("Canvas");
        // Program's touch command finds this object by the name TouchPanel and sends it pointer
        // events.
        var touch = Obj("TouchPanel", canvas);
        var pane = touch.AddComponent<touchPane>();
        Btn("Pause", canvas, manager.setPP);
        manager.musicButton = Btn("Music", canvas, manager.setMusic);
        manager.soundButton = Btn("Sound", canvas, manager.setSound);
        Btn("Restart", canvas, manager.restartGame);
        Btn("Menu", canvas, manager.menuButton);
        Btn("Levels", canvas, manager.Levels);
        Btn("Fire", canvas, pane.makeFire);
        manager.pausePanel = Obj("PausePanel");
        manager.pausePanel.AddComponent<Animator>();
        Audio(manager.pausePanel, "pause");
        manager.touchPanel = touch;
        manager.myCanvas = canvas;
        manager.changeObj = Transition();
        // Audio returns the source, so .gameObject gives back Stars; it is built on the first game
        // load only.
        starPrefab = starPrefab ?? EngineHost.Prefab(Audio(Obj("Stars"), "stars").gameObject);
        manager.starPrefab = starPrefab;
        levelPrefab = levelPrefab ?? EngineHost.Prefab(Level());
        // The same level template fills all 18 entries, while the backgrounds are 18 separate
        // sprites named background1 to background18.
        manager.levelList = Enumerable.Repeat(levelPrefab, 18).ToList();
        manager.backGroundList = Enumerable.Range(1, 18).Select(i => Art("background" + i)).ToList();
        (manager.musicOn, manager.musicOff, manager.soundOn, manager.soundOff) = Icons();
    }

    /// <summary>One of each piece, wired as its script reads it.</summary>
    static GameObject Level()
    {
        // The shared explosion template, tagged explode and taken out of the scene at once; the
        // bomb, barrel and power centre hold it.
        var explosion = Obj("Explosion", "explode");
        explosion.AddComponent<explosionScript>();
        Audio(explosion, "explosion");
        explosion.AddComponent<CircleCollider2D>();
        EngineHost.Prefab(explosion);

        var level = Obj("Level");
        // Resetting here puts Wall1 at slot 0; the 21 pieces then take slots 0 to 20 in build
        // order, boxes and switches included.
        slot = 0;
        var gunBase = Obj("GunBase", level);
        gunBase.transform.position = new Vector3(-7, -3, 0);
        var gunObj = Obj("Gun", gunBase);
        var gun = gunObj.AddComponent<gunScript>();
        // A source with no clip: the gun's fire and empty clips are set on the script instead.
        Audio(gunObj, null);
        (gun.fireClip, gun.emptyClip) = (Clip("fire"), Clip("empty"));
        Obj("Flash", gunObj).AddComponent<Animator>();
        gun.laserBombPos = Obj("Muzzle", gunObj);
        // Set after parenting, so this is the muzzle's world position, one unit right of the gun
        // base at (-7, -3).
        gun.laserBombPos.transform.position = new Vector3(-6, -3, 0);
        gun.gunRay = Obj("AimLine", gunObj).AddComponent<LineRenderer>();
        for (int i = 1; i <= 3; i++)
        {
            // Of the three battery icons, only BatteryIcon3 starts active.
            Obj("BatteryIcon" + i, gunBase).SetActive(i == 3);
        }
        gun.laserBomb = Shot();

        var wall = Piece("Wall1", level, "wall");
        // Piece first placed Wall1 at (-6, 1.5); here it is moved, and its collider is stretched
        // to 1 by 20.
        wall.transform.position = new Vector3(8, -3, 0);
        wall.GetComponent<BoxCollider2D>().size = new Vector2(1, 20);
        Piece("Wall2", level, "wall");
        Piece("BatteryPickup", level, "batteryUp");

        var lamps = new List<GameObject>();
        for (int i = 1; i <= 2; i++)
        {
            // Both lamps get maxBox 1 and the lambOff sprite, and both go to every box and to the
            // goal.
            var lamp = Piece("Lamp" + i, level).AddComponent<gateLambScript>();
            (lamp.maxBox, lamp.lambOff) = (1, Art("lambOff"));
            lamp.gameObject.AddComponent<Animator>();
            Audio(lamp.gameObject, "lamp");
            lamp.gameObject.AddComponent<SpriteRenderer>();
            lamps.Add(lamp.gameObject);
        }
        var goal = Piece("Goal", level).AddComponent<levelButtonScript>();
        (goal.lamb1, goal.lamb2) = (lamps[0], lamps[1]);
        goal.gameObject.AddComponent<Animator>();

        var door = Obj("Door", level);
        door.AddComponent<doorScript>();
        Audio(door, "door");
        foreach (var half in new[] { "DoorTop", "DoorBottom" })
        {
            // The halves are pieces, so they take slots 6 and 7 of the grid even though they are
            // children of Door.
            Piece(half, door).AddComponent<Animator>();
        }
        var stopper = Piece("Stopper", level);
        stopper.AddComponent<stopperScript>();
        Audio(stopper, "stopper");
        stopper.AddComponent<Animator>();
        var electrode = Piece("Electrode", level);
        electrode.AddComponent<electrodScript>();
        foreach (var part in new[] { "Pole1", "Pole2", "Beam" })
        {
            Obj(part, electrode);
        }

        for (int i = 1; i <= 4; i++)
        {
            // switcher numbers the boxes 1 to 4; all four share the lamps, door, stopper and
            // electrode.
            var box = Piece("Box" + i, level).AddComponent<electricBox>();
            (box.switcher, box.gateLambList, box.door, box.stopper, box.laser) = (i, lamps, door, stopper, electrode);
            box.gameObject.AddComponent<Animator>();
        }

        var lever = Obj("Lever", level);
        var leverScript = lever.AddComponent<switcherParent>();
        (leverScript.electric, leverScript.door, leverScript.stopper) = (electrode, door, stopper);
        Audio(lever, "lever");
        lever.AddComponent<Animator>();
        var handle = Obj("Handle", lever);
        handle.AddComponent<Animator>();
        foreach (var (name, tag) in new[] { ("LeftSW", "leftSW"), ("RightSW", "rightSW") })
        {
            // Both switches get rightWay true; only their names and tags differ.
            Piece(name, handle, tag).AddComponent<switcherScript>().rightWay = true;
        }

        var bomb = Piece("Bomb", level, "bomb");
        bomb.AddComponent<bombScript>().explode = explosion;
        bomb.AddComponent<Animator>();
        bomb.AddComponent<Rigidbody2D>();
        var fuse = Obj("Fuse", bomb);
        Audio(fuse, "fuse");
        fuse.SetActive(false);
        var spring = Piece("Spring", level);
        spring.AddComponent<springScript>();
        Audio(spring, "spring");
        spring.AddComponent<Animator>();

        var barrel = Piece("Barrel", level, "barrel");
        var barrelScript = barrel.AddComponent<barrelScript>();
        (barrelScript.explosion, barrelScript.explodeObj) = (explosion, BarrelParts());
        barrel.AddComponent<Animator>();

        var saw = Piece("Saw", level, "saw");
        var sawScript = saw.AddComponent<sawScript>();
        (sawScript.way, sawScript.brokenSaw, sawScript.brokenMotor, sawScript.openMotor, sawScript.lastSound) = (1, Art("brokenSaw"), Art("brokenMotor"), Art("openMotor"), Clip("sawLast"));
        Audio(saw, "saw");
        saw.AddComponent<Animator>();
        // Kinematic, so the saw's body is not moved by gravity or collisions.
        saw.AddComponent<Rigidbody2D>().isKinematic = true;
        Obj("Motor", saw).AddComponent<SpriteRenderer>();

        // The last piece, slot 20, which Piece's formula puts at (-3, 5.5).
        var power = Piece("PowerCenter", level).AddComponent<powerCenter>();
        (power.brokenSprite, power.explode, power.workingObject) = (Art("brokenPower"), explosion, electrode);
        power.gameObject.AddComponent<Animator>();
        power.gameObject.AddComponent<SpriteRenderer>();
        return level;
    }

    static GameObject Shot()
    {
        var spark = Obj("Spark");
        spark.AddComponent<sparkyScript>();
        var lastSpark = Obj("LastSpark");
        lastSpark.AddComponent<particleDestroyer>().destroyTime = 1;
        Audio(lastSpark, "lastSpark");
        var shot = Obj("Shot", "energyBall");
        var script = shot.AddComponent<laserBombScript>();
        (script.sparky, script.lastSparky) = (EngineHost.Prefab(spark), EngineHost.Prefab(lastSpark));
        shot.AddComponent<Rigidbody2D>();
        Audio(shot, "bounce");
        shot.AddComponent<CircleCollider2D>();
        return EngineHost.Prefab(shot);
    }

    static GameObject BarrelParts()
    {
        var parts = Obj("BarrelParts");
        var script = parts.AddComponent<barrelParts>();
        script.centerPos = parts.transform;
        script.partList = new List<GameObject>();
        // Three parts named Part1 to Part3 from the list count, at (-0.5, 0), (0.5, 0) and (0,
        // 0.5) around the root, which still sits at the origin while being built.
        foreach (var (x, y) in new[] { (-0.5f, 0f), (0.5f, 0f), (0f, 0.5f) })
        {
            var part = Obj("Part" + (script.partList.Count + 1), parts);
            part.transform.position = new Vector3(x, y, 0);
            part.AddComponent<Rigidbody2D>();
            script.partList.Add(part);
        }
        return EngineHost.Prefab(parts);
    }

    /// <summary>The transition: its two sides hold six lamps each.</summary>
    static GameObject Transition()
    {
        // Every scene builds its own transition, whose twelve lamps are Down0 to Down5 and Up0 to
        // Up5.
        var transition = Obj("Transition");
        transition.AddComponent<Animator>();
        Audio(transition, "transition");
        foreach (var side in new[] { "Down", "Up" })
        {
            var lamps = Obj(side, transition);
            for (int i = 0; i < 6; i++)
            {
                var lamp = Obj(side + i, lamps);
                lamp.AddComponent<Animator>();
                lamp.AddComponent<endLambScript>();
            }
        }
        return transition;
    }

    static GameObject Obj(string name, GameObject parent)
    {
        var go = new GameObject(name);
        // With false, the child keeps its local transform, so it sits exactly at its parent until
        // its position is set.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Top-level objects stay untagged unless a tag is given, as for MainCamera, explode and
    /// energyBall.
    /// </summary>
    static GameObject Obj(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    /// <summary>A level piece with a box collider, laid out in rows above the gun's line of fire.</summary>
    static GameObject Piece(string name, GameObject parent, string tag = "Untagged")
    {
        var go = Obj(name, parent);
        go.tag = tag;
        // Rows of nine, spaced 1.5 across and 2 up, with slot / 9 as integer division. Slot 0 goes
        // to (-6, 1.5), slot 8 to (6, 1.5) and slot 9 to (-6, 3.5).
        go.transform.position = new Vector3(-6 + slot % 9 * 1.5f, 1.5f + slot / 9 * 2, 0);
        slot++;
        // Every piece gets a BoxCollider2D, which the hit and enter commands need on both objects.
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    static Button Btn(string name, GameObject parent, Action click)
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        button.onClick = click;
        return button;
    }

    static AudioSource Audio(GameObject go, string clip)
    {
        var source = go.AddComponent<AudioSource>();
        // A null name gives a source with no clip, as for the gun.
        source.clip = clip == null ? null : Clip(clip);
        return source;
    }

    /// <summary>
    /// Sprites and clips carry only a name.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static (Sprite, Sprite, Sprite, Sprite) Icons() => (Art("musicOn"), Art("musicOff"), Art("soundOn"), Art("soundOff"));

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
