/*
 * xUnit tests that replay play sessions. Each test calls Program.Start to load level one afresh,
 * then steps frames through Program.Run, Program.Wait, or Input and Engine directly, and checks
 * positions, texts and flags. Engine, Input and SceneManager are static, so the tests rely on
 * xUnit running the tests of one class one after another.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
    /// <summary>
    /// This is read anew on each use, so after a reload it gives the new level's controller.
    /// </summary>
    private static GameController Game => GameController.Instance;

    /// <summary>
    /// Engine keeps objects in creation order, so Last gives the newest live object with the tag,
    /// such as the latest sword rather than one already thrown.
    /// </summary>
    private static GameObject Find(string tag) => GameObject.FindGameObjectsWithTag(tag).Last();

    private static void Play(params string[] lines) => lines.ToList().ForEach(Program.Run);

    [Fact]
    public void StartALevel()
    {
        Program.Start();
        var sword = Find("Sword");
        Assert.Equal("Swords: 3", Game.swordsText.text);
        Assert.Equal(new Vector3(0, 1, 0), sword.transform.position);
        Assert.Equal(new Vector3(0, 1, -4), Find("MainCamera").transform.position);
        Assert.Equal(new Vector3(0, 1, 1), Find("Player").transform.position);
        var rotation = sword.transform.rotation;
        // One frame must turn the sword at the spawn point without moving it.
        Engine.Frame();
        Assert.NotEqual(rotation, sword.transform.rotation);
        Assert.Equal(new Vector3(0, 1, 0), sword.transform.position);
    }

    [Fact]
    public void AimAndThrow()
    {
        Program.Start();
        var sword = Find("Sword").transform;
        Input.Press();
        Engine.Frame();
        // Pulling the mouse 500 down for 18 frames must lower the sword below y 0.5 while its z
        // stays 0.
        Input.mousePosition += new Vector3(0, -500, 0);
        Program.Wait(0.3f);
        Assert.True(sword.position.z == 0 && sword.position.y < 0.5);
        Input.Release();
        Engine.Frame();
        // These are the heights at release and 0.3 s and 0.6 s later; the second interval must
        // gain less height than the first, as gravity acts on the sword.
        var heights = new[] { sword.position.y, 0, 0 };
        for (var i = 1; i < 3; i++)
        {
            Program.Wait(0.3f);
            heights[i] = sword.position.y;
        }
        Assert.True(heights[0] < 1 && sword.position.z > 4);
        Assert.True(heights[2] - heights[1] < heights[1] - heights[0]);
        // The camera trails the sword by about 4 units in z, within 0.5.
        Assert.Equal(sword.position.z - 4, Find("MainCamera").transform.position.z, 0.5);
    }

    [Fact]
    public void HitAZombie()
    {
        Program.Start();
        var zombie = GameObject.FindGameObjectsWithTag("Enemy")[0];
        Play("drag 0 -500 0.3");
        // This allows up to 120 frames, two seconds, for the hit to disable the zombie's Animator.
        for (var i = 0; i < 120 && zombie.GetComponent<Animator>().enabled; i++)
        {
            Engine.Frame();
        }
        var camera = Find("MainCamera").transform.position;
        Assert.False(zombie.GetComponent<Animator>().enabled || zombie.GetComponent<Rigidbody>().isKinematic);
        // The camera holds still for a second after the hit, and the two later waits bracket the
        // frame that removes the blood.
        Program.Wait(1);
        Assert.Equal(camera, Find("MainCamera").transform.position);
        Program.Wait(0.95f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Blood"));
        Program.Wait(0.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Blood"));
    }

    [Fact]
    public void NextShot()
    {
        Program.Start();
        // After a throw and 1.5 seconds, one click must put a new sword at the spawn point, bring
        // the camera back and count one sword fewer.
        Play("drag 0 -500 0.3", "wait 1.5");
        var thrown = Find("Sword");
        Play("click");
        Assert.NotSame(thrown, Find("Sword"));
        Assert.Equal("Swords: 2", Game.swordsText.text);
        Assert.Equal(new Vector3(0, 1, 0), Find("Sword").transform.position);
        Assert.Equal(new Vector3(0, 1, -4), Find("MainCamera").transform.position);
    }

    [Fact]
    public void LevelCompleted()
    {
        Program.Start();
        // Two aimed throws down both zombies of level one; the next click loads build index 1,
        // which starts with 4 swords.
        Play("drag 0 -500 0.3", "wait 2", "click", "drag 0 -500 0.4", "wait 2", "click");
        Assert.True(Game.levelCompletedText.activeSelf);
        Assert.Equal(new Vector3(0, 1, -3), Find("MainCamera").transform.position);
        Play("click");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Swords: 4", Game.swordsText.text);
    }

    [Fact]
    public void GameOverOutOfSwords()
    {
        Program.Start();
        var game = Game;
        // Three clicks throw without aiming, each followed by 3 seconds, using up all three
        // swords.
        Play("click", "wait 3", "click", "wait 3", "click", "wait 3");
        Assert.True(game.gameOverText.activeSelf);
        Play("click");
        Assert.NotSame(game, Game);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Swords: 3", Game.swordsText.text);
    }

    [Fact]
    public void GameOverWhenAZombieGetsThrough()
    {
        Program.Start();
        var zombie = GameObject.FindGameObjectsWithTag("Enemy")[0].transform;
        // The 23 and 25 second marks bracket the 24 seconds the first zombie needs to reach the
        // boundary; after game over the zombie stays put, and a click restarts.
        Play("wait 23");
        Assert.False(Game.GameOver);
        Play("wait 2");
        Assert.True(Game.gameOverText.activeSelf);
        var stopped = zombie.position;
        Play("wait 1");
        Assert.Equal(stopped, zombie.position);
        Play("click");
        Assert.False(Game.GameOver);
    }
}
