/*
 * Runs one level. It spawns the player objects, counts the objects tagged "Enemy" to set a shot
 * budget, and on each Update decides whether the current sword is finished and what comes next.
 * Slingshot reports throws through FiredShot and Zombie reports deaths through EnemyDied.
 * PrepareNextShot reads both counters to end the level or hand out a new sword. Once GameOver or
 * LevelCompleted is set, the next mouse release reloads this scene or loads the following one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public bool LevelCompleted { get; private set; }
    public bool GameOver { get; private set; }
    
    private Sword _sword;
    private SwordCamera _camera;
    private Slingshot _slingshot;

    
    private int _limitOfShots;
    private const int MunitionDepthLimit = -10;
    private const int MunitionHeightLimit = 30;
    private int _shotsFired;
    
    public Text swordsText;
    public GameObject gameOverText;
    public GameObject levelCompletedText;

    private int _numberOfEnemies;
    private int _numberOfDeadEnemies;

    /// <summary>
    /// Keeps the first instance as the shared Instance and destroys any later duplicate.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        (_sword, _camera, _slingshot) = Spawner.Instance.SpawnAllPlayerRelatedObjects();
        _numberOfEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
        // Integer division: 3 enemies give 3 + 1 = 4 swords, and 5 give 5 + 2 = 7.
        _limitOfShots = _numberOfEnemies +_numberOfEnemies/2;
        swordsText.text = "Swords: " + _limitOfShots;
    }

    // Update is called once per frame
    void Update()
    {
        // A sword that falls below -10 or rises above 30 on y is treated as spent without needing
        // a click.
        if (_sword.transform.position.y < MunitionDepthLimit || _sword.transform.position.y > MunitionHeightLimit)
        {
            PrepareNextShot();
        }

        if (GameOver && Input.GetMouseButtonUp(0))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        else if (LevelCompleted && Input.GetMouseButtonUp(0))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else if (_sword.GetCollided() && Input.GetMouseButtonUp(0))
        {
            // A sword that has landed waits for a mouse release before the next one is loaded.
            PrepareNextShot();
        }
    }

    public void FiredShot()
    {
        _shotsFired++;
    }

    public void EnemyDied()
    {
        _numberOfDeadEnemies++;
    }

    public void PrepareNextShot()
    {
        swordsText.text = "Swords: " + (_limitOfShots - _shotsFired);
        // Victory is checked before the shot budget, so a final sword that kills the last enemy
        // still completes the level.
        if (_numberOfDeadEnemies >= _numberOfEnemies)
        {
            _camera.SetObjectAttachedTo(null);
            _camera.GoToSamePosition(_slingshot);
            LevelIsCompleted();
        }
        else if (_shotsFired >= _limitOfShots)
        {
            _camera.SetObjectAttachedTo(null);
            _camera.GoToSamePosition(_slingshot);
            GameIsOver();
        }
        else
        {
            // The new sword is handed to the slingshot only after Reset, so the slingshot's fired
            // flag is cleared for it.
            _sword = Spawner.Instance.SpawnSword();
            _slingshot.Reset();
            _slingshot.SetMunition(_sword);
            _camera.SetObjectAttachedTo(_sword);
            _camera.GoToSamePosition(_sword);
        }
    }

    private void LevelIsCompleted()
    {
        LevelCompleted = true;
        levelCompletedText.SetActive(true);
    }
    
    public void GameIsOver()
    {
        GameOver = true;
        gameOverText.SetActive(true);
    }
}
