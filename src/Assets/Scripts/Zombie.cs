using UnityEngine;

public class Zombie : MonoBehaviour
{
    public GameObject boundary;
    
    public GameObject objectToLookAt;

    public GameObject blood;

    private Animator _animator;
    private bool _dead;
    
    // Setup Animator
    private readonly int _stopHash = Animator.StringToHash("Stop");

    // Start is called before the first frame update
    void Start()
    {
        // Look at the target obstacle straight
        var differenceBetweenEnemyAndObstacle = objectToLookAt.transform.position - transform.position;
        differenceBetweenEnemyAndObstacle.y = transform.position.y;
        var rotationDifferenceFromDifferenceVector = Quaternion.LookRotation(differenceBetweenEnemyAndObstacle);
        // A Slerp with t = 1 returns the target rotation, so the zombie snaps to face its target
        // at once.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotationDifferenceFromDifferenceVector, 1);
        
        // With the rotation done, set the kinematic too, so the enemy radius doesn't interact with other physics objects.
        SetKinematic(true);

        _animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
       // Once past the boundary, this fires every frame: the stop trigger and game over repeat.
       if (transform.position.z <= boundary.transform.position.z)
       {
           _animator.SetTrigger(_stopHash);
           GameController.Instance.GameIsOver();
       }
    }
    
    private void SetKinematic(bool newValue)
    {
        var rigidbodies = GetComponentsInChildren<Rigidbody>();
        foreach (var rb in rigidbodies)
        {
            rb.isKinematic = newValue;
        }
    }
    
  private void Die()
  {
      _dead = true;
      // Making the bodies non-kinematic and disabling the Animator lets physics move the body
      // instead of the animation.
      SetKinematic(false);
      GetComponent<Animator>().enabled = false;
      GameController.Instance.EnemyDied();
  }

  private void OnCollisionEnter(Collision collision)
  {
      // The _dead check makes repeated sword contacts spawn blood and count the death only once.
      if (!_dead && collision.gameObject.CompareTag("Sword"))
      {
          Instantiate(blood, transform.position, Quaternion.identity);
          Die();
      }
  }
}
