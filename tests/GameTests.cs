/*
 * Runs the scene "prototype" under xUnit, one frame at a time. xUnit makes a new instance for each
 * test, so the constructor reloads the scene before every test. The helpers set the static Input
 * fields and call Engine.Frame directly. They then read the results back through Prototype.All,
 * counts of active objects by name, and Text components found by object name. The tests fix the
 * game's numbers: run speed, where grounds are laid, enemy timing, hearts, and how long shots and
 * slashes last.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene "prototype" as example/ builds it, run a frame at a time
public class GameTests
{
    public GameTests()
    {
        // Input is static and outlives each test, so touches left by the tap test must be cleared;
        // mouseButton is reset by Frames, but mousePosition is not.
        Input.touches = new Touch[0];
        Engine.scenes["prototype"] = Prototype.Build;
        Application.LoadLevel("prototype");
    }

    static Player Player => Prototype.All<Player>().First();

    static void Frames(int n, bool mouse = false)
    {
        // The button stays as given for all n frames, and the default of false releases it.
        Input.mouseButton = mouse;
        for (; n > 0; n--)
        {
            Engine.Frame();
        }
    }

    static void FramesUntil(Func<bool> done)
    {
        // The cap of 3000 frames ends a wait whose condition never comes true, so the assertions
        // that follow fail instead of hanging.
        for (int i = 0; i < 3000 && !done(); i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Only active objects in Engine.objects count, so prefabs, which are kept out of it, are never
    /// counted.
    /// </summary>
    static int Count(string name) => Engine.objects.Count(o => o.activeSelf && o.name == name);

    /// <summary>
    /// Find takes the first active object with that name, and a Text that the game has not set yet
    /// reads null.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    // the pointer where the enemy will be, as the camera runs on with the player
    static void Aim(Enemy enemy)
    {
        // Screen point (0, 0) is the camera and 100 pixels make a unit. An enemy 5 units right of
        // the camera at y 0 gives the pointer (440, 0), 0.6 units short of it.
        var offset = enemy.GetPosition() - Camera.main.transform.position;
        Input.mousePosition = new Vector3((offset.x - 0.6f) * 100, offset.y * 100);
    }

    /// <summary>
    /// Any enemy less than 3 units ahead of the player qualifies, and so does one behind him.
    /// </summary>
    static Enemy NearEnemy() => Prototype.All<Enemy>().FirstOrDefault(e => e.GetPosition().x - Player.transform.localPosition.x < 3);

    [Fact]
    public void PlayerRunsAndTheNextGroundIsLaidEachTimeHePassesOne()
    {
        // At 0.2 units a frame the player is at x 6 after 30 frames; by then Ground is gone and
        // Stage2 lies at 8. At x 14, after 40 more frames, Stage2 is gone and Stage1 lies at 16, 8
        // units on.
        Frames(20);
        Assert.Equal(1, Count("Ground"));
        Frames(10);
        Assert.Equal(6, Player.transform.localPosition.x, 3);
        Assert.Equal(0, Count("Ground"));
        Assert.Equal(8, GameObject.Find("Stage2").transform.localPosition.x);
        Frames(40);
        Assert.Equal(0, Count("Stage2"));
        Assert.Equal(16, GameObject.Find("Stage1").transform.localPosition.x);
    }

    [Fact]
    public void TenEnemiesComeOneEveryThreeSecondsAndWalkAtThePlayer()
    {
        var frames = new System.Collections.Generic.List<int>();
        for (int frame = 1; frame <= 2400; frame++)
        {
            // An enemy still at exactly x 400 has just been copied from the prefab and has not
            // moved yet.
            var spawned = Prototype.All<Enemy>().FirstOrDefault(e => e.GetPosition().x == 400);
            Frames(1);
            if (spawned != null)
            {
                frames.Add(frame);
                // In its first frame an enemy steps 0.1 units left.
                Assert.Equal(new Vector3(399.9f, 0), spawned.GetPosition());
            }
        }
        Assert.Equal(10, frames.Count);
        // Ten spawns must fit in 2400 frames, and 180 frames is 3 seconds at the fixed 1/60 s per
        // frame, within one frame.
        Assert.All(frames.Zip(frames.Skip(1)), f => Assert.Equal(180, f.Second - f.First, 1.0));
    }

    [Fact]
    public void AnEnemyThatReachesThePlayerCostsAHeartAndNoHeartsIsGameOver()
    {
        Frames(1300);
        // Copies are added at the end of Engine.objects and All keeps that order, so this is the
        // oldest active enemy.
        var first = Prototype.All<Enemy>().First();
        FramesUntil(() => Player.playerHP < 3);
        Assert.Equal(2, Player.playerHP);
        Assert.Equal(2, Count("Heart"));
        Assert.DoesNotContain(first, Prototype.All<Enemy>());
        // DebugText stays null until the game is over.
        Assert.Null(Text("DebugText"));

        FramesUntil(() => Player.playerHP == 0);
        Assert.Equal(0, Count("Heart"));
        Assert.Equal("GameOver", Text("DebugText"));
        Assert.Equal(Color.clear, Player.GetComponent<SpriteRenderer>().color);

        // Enemies keep reaching the player after game over, but hp stays at 0.
        var next = Prototype.All<Enemy>().First();
        FramesUntil(() => !Prototype.All<Enemy>().Contains(next));
        Assert.Equal(0, Player.playerHP);
    }

    [Fact]
    public void ADragLaysLinePointsThatTurnIntoSlashesThatKill()
    {
        FramesUntil(() => NearEnemy() != null);
        var enemy = NearEnemy();
        Aim(enemy);
        // The pointer is pressed over the enemy and then dragged 200 pixels (2 units) with the
        // button held, which must leave five Line points 0.16 units apart.
        Frames(1, true);
        Input.mousePosition += new Vector3(200, 0);
        Frames(1, true);
        var points = Prototype.All<Line>().Select(l => (Vector2)l.originPosition).ToList();
        Assert.Equal(5, points.Count);
        Assert.All(points.Zip(points.Skip(1)), p => Assert.Equal(0.16f, Vector2.Distance(p.First, p.Second), 4));

        // Releasing the button turns the lines into five Zangeki in one frame and kills the enemy.
        // The slashes are still there 8 frames later and gone on the frame after.
        Frames(1);
        Assert.Equal(0, Count("Line"));
        Assert.Equal(5, Count("Zangeki"));
        Assert.DoesNotContain(enemy, Prototype.All<Enemy>());
        Frames(8);
        Assert.Equal(5, Count("Zangeki"));
        Frames(1);
        Assert.Equal(0, Count("Zangeki"));
    }

    [Fact]
    public void AClickFiresAShotThatKillsAndIsGoneWhenItsAnimationEnds()
    {
        FramesUntil(() => Prototype.All<Enemy>().Any());
        var enemy = Prototype.All<Enemy>().First();
        Aim(enemy);
        // A frame with the button pressed followed by a frame with it released fires one Zyuu.
        Frames(1, true);
        Frames(1);
        Assert.Equal(1, Count("Zyuu"));
        Assert.DoesNotContain(enemy, Prototype.All<Enemy>());
        Assert.Null(Text("DebugText"));
        // Build gives the shot a 30-frame clip, so it must last 28 more frames and be gone one
        // frame later.
        Frames(28);
        Assert.Equal(1, Count("Zyuu"));
        Frames(1);
        Assert.Equal(0, Count("Zyuu"));
    }

    [Fact]
    public void ATapFiresAShotAndASwipeDoesNot()
    {
        // Each touch is held for one frame, moved for one frame and then lifted. A move of 10
        // pixels still counts as a tap and fires, while 11 pixels makes a swipe that does not
        // fire.
        foreach (var move in new[] { 10, 11 })
        {
            Input.touches = new[] { new Touch { position = new Vector2(0, 0) } };
            Frames(1);
            Input.touches = new[] { new Touch { position = new Vector2(move, 0) } };
            Frames(1);
            Input.touches = new Touch[0];
            Frames(1);
        }
        Assert.Equal(1, Count("Zyuu"));
        Assert.EndsWith("スワイプです", Text("InputText"));
    }

    [Fact]
    public void AllTenEnemiesGoneIsGameOver()
    {
        // Each enemy that comes within 3 units gets one pressed frame and then one released frame.
        // All ten must die before any reaches the player, and their absence alone must end the
        // game.
        for (int i = 0; i < 2000; i++)
        {
            if (NearEnemy() != null)
            {
                Aim(NearEnemy());
                Frames(1, true);
            }
            Frames(1);
        }
        Assert.Equal(3, Player.playerHP);
        Assert.Equal("GameOver", Text("DebugText"));
    }

    [Fact]
    public void RetryBuildsTheSceneAfresh()
    {
        // After 30 frames the retry must bring back one Ground and no Stage2, and reset the player
        // so that one frame puts him at 0.2.
        Frames(30);
        Prototype.All<GameSystem>().First().LoadScene();
        Assert.Equal(1, Count("Ground"));
        Assert.Equal(0, Count("Stage2"));
        Frames(1);
        Assert.Equal(0.2f, Player.transform.localPosition.x);
    }
}
