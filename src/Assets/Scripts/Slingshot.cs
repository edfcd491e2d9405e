/*
 * Lets the player drag the current sword with the mouse and release it as a throw. Pressing
 * records the cursor start, and each dragging frame moves the sword by the offset from that start.
 * Releasing applies an impulse pointing from the sword back toward this object, then reports the
 * shot to GameController. After a throw it ignores input until Reset, which GameController calls
 * before handing over the next sword via SetMunition.
 */
using JetBrains.Annotations;
using UnityEngine;

public class Slingshot : MonoBehaviour
{
    private Sword _munition;
    
    private bool _dragging;
    private const float DragSpeed = 0.0001f;
    private Vector2 _dragStartPosition;

    private const int ReleaseImpulsionMultiplier = 8;

    private bool _fired;

    /// <summary>
    /// Set by Reset so the next Update is ignored, so the mouse release that made GameController
    /// prepare a new sword is not read again as a throw of that sword.
    /// </summary>
    private bool _skipFrame;

    private readonly Vector3 _relativeDistanceToObject = new Vector3(0, 0, 1);

    public void SetMunition(Sword munition)
    {
        _munition = munition;
    }
    
    void Start()
    {
        PositionRelatedTo(_munition);
    }

    void Update()
    {
        if (_fired)
        {
            return;
        }
        
        if (GameController.Instance.GameOver || GameController.Instance.LevelCompleted)
        {
            return;
        }

        if (_skipFrame)
        {
            _skipFrame = false;
            return;
        }
        
        if (Input.GetMouseButtonDown(0))
        {
            _dragging = true;
            _dragStartPosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            _dragging = false;
            Throw(_munition);
        }

        if (_dragging)
        {
            Pull(_munition);
        }
    }

    public void PositionRelatedTo([NotNull] Sword objectToRelateTo)
    {
        var newPosition = objectToRelateTo.transform.position;
        newPosition += _relativeDistanceToObject;
        transform.position = newPosition;
    }

    public void Reset()
    {
        _dragging = false;
        _fired = false;
        _skipFrame = true;
    }

    private void Pull([NotNull] Sword objectToPull)
    {
        // The offset is measured from the press point, not the last frame, so a held drag keeps
        // moving the sword every frame: 200 pixels right adds 0.02 world units per frame.
        var dragVector = (Vector2) Input.mousePosition - _dragStartPosition;
        dragVector *= DragSpeed;
        objectToPull.transform.position += (Vector3) dragVector;
    }

    private void Throw([NotNull] Sword objectToThrow)
    {
        _fired = true;
        GameController.Instance.FiredShot();
        objectToThrow.SetThrown(true);
        // The slingshot sits 1 unit ahead on z of the sword it was placed by, so an undragged
        // sword gets (0,0,1) times 8, and one pulled 0.5 down gets (0,4,8).
        var releaseImpulsion = transform.position - objectToThrow.transform.position;
        objectToThrow.GetComponent<Rigidbody>().AddForce(releaseImpulsion * ReleaseImpulsionMultiplier, ForceMode.Impulse);
    }
}
