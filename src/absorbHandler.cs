/*
 * Destroys its own object 0.42 seconds after waking; Invoke looks up the method by its name
 * string.
 */
using UnityEngine;

public class absorbHandler : MonoBehaviour
{
    const float lifeTime = 0.42f;
    void Awake()
    {
        Invoke("DeletThis", lifeTime);
    }

    void DeletThis()
    {
        Destroy(this.gameObject);
    }
}
