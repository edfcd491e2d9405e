/*
 * Creates the sword, camera and slingshot at one shared spawn transform and links the camera and
 * slingshot to the sword. SpawnAllPlayerRelatedObjects builds the first set, while later swords
 * come from SpawnSword alone and are wired up by GameController.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public static Spawner Instance;
    
    public Transform spawnPosition;
    
    public GameObject swordPrefab;
    public GameObject cameraPrefab;
    public GameObject slingshotPrefab;


    private void Awake()
    {
        // Same singleton rule as GameController: the first instance wins and duplicates are
        // destroyed.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    

    /// <summary>
    /// The sword is created first because the camera and slingshot are given it before their Start
    /// runs, where each positions itself relative to it.
    /// </summary>
    public (Sword, SwordCamera, Slingshot) SpawnAllPlayerRelatedObjects()
    {
        var sword = SpawnSword();
        var swordCamera = SpawnCamera(sword);
        var slingshot = SpawnSlingshot(sword);
        return (sword, swordCamera, slingshot);
    }

    private SwordCamera SpawnCamera(Sword sword)
    {
        var script = Instantiate(cameraPrefab, spawnPosition.position, spawnPosition.rotation).GetComponent<SwordCamera>();
        script.SetObjectAttachedTo(sword);
        return script;
    }

    private Slingshot SpawnSlingshot(Sword sword)
    {
        var script = Instantiate(slingshotPrefab, spawnPosition.position, spawnPosition.rotation).GetComponent<Slingshot>();
        script.SetMunition(sword);
        return script;
    }
    
    public Sword SpawnSword()
    {
        var script = Instantiate(swordPrefab, spawnPosition.position, spawnPosition.rotation).GetComponent<Sword>();
        // Turns the sword a further 90 degrees about y after it takes the spawn rotation.
        script.transform.Rotate(0, 90, 0);
        return script;
    } 
}
