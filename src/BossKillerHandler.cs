/*
 * A projectile that destroys itself above the upper border and, on touching the Boss tag, calls
 * TakeLifepoint. The boss ignores that call unless it is vulnerable.
 */
using UnityEngine;

public class BossKillerHandler : MonoBehaviour
{
    [HideInInspector] public Rigidbody2D rb;
    public GameObject hitEffect;
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Start(){}

    // Update is called once per frame
    void Update()
    {
        if(transform.position.y > GlobalManager.UPPER_BORDER) Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D collision){
        if(collision.CompareTag("Boss")){
            collision.GetComponent<Boss>().TakeLifepoint();
            Instantiate(hitEffect).transform.position = transform.position;
            Destroy(gameObject);
        }
    }

    
}
