/*
 * Drives a king unit that stays put until an entry of DusmanListesi comes within 15 units. It then
 * walks to the nearest one and strikes it for 60 damage per second at fireRate 1. Target choice
 * runs on a half-second timer, and Update acts on the resulting Target and currentState each
 * frame.
 */
using UnityEngine;

public class AIKral : MonoBehaviour
{
    public GameObject Target;
    private GameObject GameManager;
    public UnitStates currentState;
    public float fireCountdown;

    public Animator anim;

    public float viewRange = 15f;
    public float attackRange = 5f;
    public float moveSpeed = 5f;
    private float attackDamage = 60f;
    public float fireRate = 1f;

    public enum UnitStates
    {
        Walking,
        Attacking,
        Idle
    }

    void Start()
    {
        // The animator is taken from a child object, replacing whatever was assigned to the public
        // field.
        anim = GetComponentInChildren<Animator>();
        fireRate = 1f;
        GameManager = GameObject.Find("GameManager");
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
    }

    void UpdateTarget()
    {
        float shortestDistance = Mathf.Infinity;
        GameObject nearestEnemy = null;
        foreach(GameObject enemy in GameManager.GetComponent<GameManager_CS>().DusmanListesi)
        {
            float distanceToEnemy = Vector3.Distance(enemy.transform.position, transform.position);
            if(distanceToEnemy < shortestDistance)
            {
                shortestDistance = distanceToEnemy;
                nearestEnemy = enemy;
            }
        }
        // With viewRange 15, enemies farther out are ignored and the king keeps its last Target
        // and state.
        if(nearestEnemy != null && shortestDistance <= viewRange)
        {
            Target = nearestEnemy;
            currentState = UnitStates.Walking;
            transform.LookAt(Target.transform.position);

        }
        if(nearestEnemy != null && shortestDistance <= attackRange)
        {
            currentState = UnitStates.Attacking;
            transform.LookAt(Target.transform.position);
        }   
    }

    void Update()
    {
        // A destroyed target compares equal to null through Unity's overloaded operator, so the
        // king goes idle when its target is removed.
        if (Target == null)
        {
            anim.SetBool("isWalking", false);
            anim.SetBool("isAttacking", false);
        }
        else
        {
            if (currentState == UnitStates.Walking)
            {
                Walk();
            }
            if (currentState == UnitStates.Attacking)
            {
                // fireCountdown starts at 0, so the first strike is immediate. Later strikes come
                // every 1/fireRate seconds, which is one second at the default.
                if (fireCountdown <= 0f)
                {
                    Attack();
                    fireCountdown = 1f / fireRate;
                }
                fireCountdown -= Time.deltaTime;
            }
        }
    }

    void Attack()
    {
        anim.SetBool("isAttacking", true);
        anim.SetBool("isWalking", false);
        Target.GetComponent<HealthScript>().TakeDamage(attackDamage);
    }

    void Walk()
    {
        anim.SetBool("isWalking", true);
        anim.SetBool("isAttacking", false);
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, moveSpeed * Time.deltaTime);
    }
    
}
