/*
 * Keeps the camera 4 units behind a sword on z, following it each frame only while it is thrown
 * and has not hit an enemy. GameController retargets it with SetObjectAttachedTo and snaps it with
 * GoToSamePosition, and passes null to stop following at the end of a level.
 */
using JetBrains.Annotations;
using UnityEngine;

public class SwordCamera : MonoBehaviour
{
    private Sword _objectAttachedTo;
    public void SetObjectAttachedTo(Sword objectAttachedTo)
    {
        _objectAttachedTo = objectAttachedTo;
    }
    
    private readonly Vector3 _relativeCameraDistanceToObjectToFollow = new Vector3(0f, 0f, -4f);

    private void Start()
    {
        GoToSamePosition(_objectAttachedTo);
    }

    private void Update()
    {
        // The camera stops once the sword hits an enemy, leaving that spot in view, while a sword
        // that only hits other objects is still followed.
        if (_objectAttachedTo != null && WasThrown(_objectAttachedTo) && !CollidedWithEnemy(_objectAttachedTo))
        {
            GoToSamePosition(_objectAttachedTo);
        }
    }

    private bool WasThrown([NotNull] Sword objectToCheck)
    {
        return objectToCheck.GetThrown();
    }

    private bool CollidedWithEnemy([NotNull] Sword objectToCheck)
    {
        return objectToCheck.GetCollidedWithEnemy();
    }

    public void GoToSamePosition([NotNull] Sword objectToFollow)
    {
        var newPosition = objectToFollow.transform.position;
        newPosition += _relativeCameraDistanceToObjectToFollow;
        transform.position = newPosition;
    }
    
    /// <summary>
    /// Same offset as the Sword overload, used to frame the slingshot when the level ends.
    /// </summary>
    public void GoToSamePosition([NotNull] Slingshot objectToFollow)
    {
        var newPosition = objectToFollow.transform.position;
        newPosition += _relativeCameraDistanceToObjectToFollow;
        transform.position = newPosition;
    }
}
