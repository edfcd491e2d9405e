/*
 * Main starts the first level and prints a status line. It then runs one command per line of
 * standard input, printing the status after each, until input ends. Start registers two level
 * builders, with two and three zombies, as build indexes 0 and 1, and asks for index 0. The load
 * only happens at the end of a frame, so Start's three-frame wait is what builds the level and
 * lets its scripts start. Run sets the Input stub's mouse position and button flags and steps
 * Engine frames. Status reads GameController.Instance and the objects tagged Enemy.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The Unity editor's part: builds the levels, runs the frames and turns typed commands into mouse input.
public static class Program
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Status());
        }
    }

    public static void Start()
    {
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(() => Level(2));
        SceneManager.scenes.Add(() => Level(3));
        SceneManager.LoadScene(0);
        Wait(0.05f);
    }

    public static void Run(string line)
    {
        // Splitting drops empty entries, so extra spaces are harmless; a keyword or word count
        // that no case matches prints the usage line.
        switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // For "drag 0 -500 0.3" this presses at the origin, jumps the mouse to (0, -500),
            // holds for 18 frames, then releases; with the trailing frame that is 21 frames in
            // all.
            case ["drag", var dx, var dy, var seconds]:
                Input.mousePosition = Vector3.zero;
                Click(Input.Press);
                Input.mousePosition = new Vector3(Number(dx), Number(dy), 0);
                Wait(Number(seconds));
                Click(Input.Release);
                break;
            case ["click"]:
                Click(Input.Press);
                Click(Input.Release);
                break;
            case ["wait", var seconds]:
                Wait(Number(seconds));
                break;
            default:
                Console.WriteLine("commands: drag DX DY SECONDS, click, wait SECONDS");
                break;
        }
        // Every command, even an unknown one, ends with one more frame.
        Engine.Frame();
    }

    public static string Status()
    {
        var game = GameController.Instance;
        var zombies = GameObject.FindGameObjectsWithTag("Enemy");
        // A zombie counts as down once its Animator is disabled, and the build index is shown
        // counting from 1; a level must already be loaded, as this reads GameController.Instance's
        // texts.
        return $"{game.swordsText.text} | zombies down: {zombies.Count(z => !z.GetComponent<Animator>().enabled)} of {zombies.Length}"
            + $" | level {SceneManager.GetActiveScene().buildIndex + 1}"
            + (game.gameOverText.activeSelf ? " | game over" : "")
            + (game.levelCompletedText.activeSelf ? " | level completed" : "");
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds times 60, rounded: 0.3 gives 18, 0.05 gives 3, and zero or a
        // negative value gives none.
        for (var i = 0; i < MathF.Round(seconds * Engine.FramesPerSecond); i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// The flag set by button lasts only for this frame, because Input clears it at the end of each
    /// frame, so a press and a release need separate calls.
    /// </summary>
    private static void Click(Action button)
    {
        button();
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture makes "0.3" parse the same under any locale; a word that is not a number
    /// throws FormatException.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Prefabs are left inactive, so Engine's frames and tag searches skip them; only their copies
    /// act.
    /// </summary>
    private static void Level(int zombies)
    {
        var game = new GameObject().AddComponent<GameController>();
        game.swordsText = new GameObject().AddComponent<Text>();
        game.gameOverText = Prefab();
        game.levelCompletedText = Prefab();
        var spawner = new GameObject().AddComponent<Spawner>();
        spawner.spawnPosition = At(new Vector3(0, 1, 0)).transform;
        spawner.swordPrefab = Prefab("Sword");
        spawner.swordPrefab.AddComponent<Sword>();
        spawner.swordPrefab.AddComponent<Rigidbody>().useGravity = false;
        spawner.swordPrefab.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 1);
        spawner.cameraPrefab = Prefab("MainCamera");
        spawner.cameraPrefab.AddComponent<SwordCamera>();
        spawner.slingshotPrefab = Prefab("Player");
        spawner.slingshotPrefab.AddComponent<Slingshot>();
        var boundary = At(new Vector3(0, 0, 2));
        var player = At(Vector3.zero);
        var blood = Prefab("Blood");
        blood.AddComponent<DestroyBlood>();
        for (var i = 0; i < zombies; i++)
        {
            // Zombies stand at z 14, 18, 22 and so on; at 0.5 units per second, the first needs 24
            // seconds to cover the 12 units to the boundary's z of 2.
            var zombie = At(new Vector3(0, 0, 14 + 4 * i));
            zombie.tag = "Enemy";
            var script = zombie.AddComponent<Zombie>();
            (script.boundary, script.objectToLookAt, script.blood) = (boundary, player, blood);
            zombie.AddComponent<Animator>().walkVelocity = new Vector3(0, 0, 0.5f);
            zombie.AddComponent<Rigidbody>();
            zombie.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        }
        // The ground box is 10 wide, 2 high and 60 long, with its top face at y = -1 and spanning
        // z from -10 to 50; it has no Rigidbody, so it never moves.
        At(new Vector3(0, -2, 20)).AddComponent<BoxCollider>().size = new Vector3(10, 2, 60);
    }

    private static GameObject At(Vector3 position)
    {
        var obj = new GameObject();
        obj.transform.position = position;
        return obj;
    }

    private static GameObject Prefab(string tag = "Untagged")
    {
        var prefab = new GameObject { tag = tag };
        prefab.SetActive(false);
        return prefab;
    }
}
