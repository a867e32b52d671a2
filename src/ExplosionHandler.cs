/*
 * Destroys its effect object half a second after it is created, using Invoke.
 */
using UnityEngine;

public class ExplosionHandler : MonoBehaviour
{
    private const float animLength = .5f;
    void Awake()
    {
        Invoke("DeletThis", animLength);
    }
    void DeletThis(){
        Destroy(gameObject);
    }
}
