/*
 * Controls an enemy tank. Without a target it walks toward Vector3.zero. Every half second
 * UpdateTarget scans KarakterListesi for the closest player-side object, chasing it within 70
 * units and striking it for 30 damage per cooldown within 5. Update acts on the Target and
 * currentState left by that scan. Both methods return early before the game starts and, after game
 * over, once this unit is dead.
 */
using UnityEngine;

public class AIDusmanTank : MonoBehaviour
{
    public GameObject Target;
    private GameObject GameManager;
    public UnitStates currentState;
    private Animator anim;
    public float fireCountdown;

    public float viewRange = 70f;
    public float attackRange = 5f;
    public float moveSpeed = 5f;
    private float attackDamage = 30f;
    public float fireRate = 1f;

    public enum UnitStates
    {
        Walking,
        Attacking,
        Idle
    }

    void Start()
    {
        fireRate = 1f;
        GameManager = GameObject.Find("GameManager");
        anim = GetComponent<Animator>();
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
        transform.LookAt(Vector3.zero);
    }

    void UpdateTarget()
    {
        // Exits early when the game has not started, or when the game is over and this unit is
        // dead.
        if (GameManager.GetComponent<GameManager_CS>().GameStarted == false || (GameManager.GetComponent<GameManager_CS>().GameOverbool == true && GetComponent<HealthScript>().isDead == true))
        {
            return;
        }

        float shortestDistance = Mathf.Infinity;
        GameObject nearestEnemy = null;
        foreach (GameObject enemy in GameManager.GetComponent<GameManager_CS>().KarakterListesi)
        {
            float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);
            if (distanceToEnemy < shortestDistance)
            {
                shortestDistance = distanceToEnemy;
                nearestEnemy = enemy;
            }
        }
        // An empty list, or a nearest object beyond viewRange, keeps the previous Target.
        if (nearestEnemy != null && shortestDistance <= viewRange)
        {
            Target = nearestEnemy;
            currentState = UnitStates.Walking;
            transform.LookAt(Target.transform.position);
        }
        if (nearestEnemy != null && shortestDistance <= attackRange)
        {
            currentState = UnitStates.Attacking;
            transform.LookAt(Target.transform.position);
        }
    }

    void Update()
    {
        if (GameManager.GetComponent<GameManager_CS>().GameStarted == false || (GameManager.GetComponent<GameManager_CS>().GameOverbool == true && GetComponent<HealthScript>().isDead == true))
        {
            return;
        }

        if (Target == null)
        {
            anim.SetBool("isWalking", true);
            anim.SetBool("isAttacking", false);
            // While Target is null, the tank is re-aimed at the origin every frame, so it keeps
            // heading for the centre.
            transform.LookAt(Vector3.zero);
            transform.position = Vector3.MoveTowards(transform.position, Vector3.zero, moveSpeed * Time.deltaTime);
        }
        else
        {
            if (currentState == UnitStates.Walking)
            {
                Walk();
            }
            if (currentState == UnitStates.Attacking)
            {
                // fireCountdown starts at 0, so reaching the target brings an immediate hit, then
                // one hit per 1/fireRate seconds.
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
        // Damage goes straight to the target's HealthScript, so the target must carry one.
        Target.GetComponent<HealthScript>().TakeDamage(attackDamage);
    }

    void Walk()
    {
        anim.SetBool("isWalking", true);
        anim.SetBool("isAttacking", false);
        // The step is capped at moveSpeed * deltaTime and stops exactly on the target's position.
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, moveSpeed * Time.deltaTime);
    }

}
