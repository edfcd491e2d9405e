using UnityEngine;

public class DestroyBlood : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The blood effect removes itself two seconds after spawning, so splatters never pile up.
        Destroy(gameObject, 2f);
    }

    void Update()
    {
    }
}
