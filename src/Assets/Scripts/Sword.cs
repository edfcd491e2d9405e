/*
 * Tracks a sword's throw state and first collision, and its Update picks a motion from them: a
 * slow spin while waiting, a faster spin with gravity while flying, and no spin once it has hit
 * something. GameController and SwordCamera read these flags.
 */
using UnityEngine;

public class Sword : MonoBehaviour
{
    private bool _thrown;
    public bool GetThrown()
    {
        return _thrown;
    }

    public void SetThrown(bool thrown)
    {
        _thrown = thrown;
    }

    /// <summary>
    /// Set only on the first collision and never cleared, so it ends the flying state for good.
    /// </summary>
    private bool _collided;
    public bool GetCollided()
    {
        return _collided;
    }

    private bool _collidedWithEnemy;
    
    public bool GetCollidedWithEnemy()
    {
        return _collidedWithEnemy;
    }

    private void Update()
    {
        if (!_thrown && !_collided)
        {
            InitialState();
        }

        if (_thrown && !_collided)
        {
            ThrowingState();
        }
    }

    private void InitialState()
    {
        transform.Rotate(0, 0, 2);
    }

    public void ThrowingState()
    {
        _thrown = true;
        GetComponent<Rigidbody>().useGravity = true;
        transform.Rotate(0, 0, 8);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Checked before the early return, so an enemy hit after an earlier collision still sets
        // this flag.
        if (collision.gameObject.CompareTag("Enemy"))
        {
            _collidedWithEnemy = true;
        }
        if (_collided)
        {
            return;
        }
        
        _collided = true;
        transform.Rotate(Vector3.zero);
    }
}
