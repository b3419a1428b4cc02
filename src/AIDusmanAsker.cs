/*
 * Runs an enemy melee unit that marches on the world origin until something on the player side
 * comes into view. UpdateTarget, repeated every half second, takes the nearest object in
 * KarakterListesi as Target within viewRange and switches to Attacking inside attackRange. Update
 * then walks toward the target or deals 20 damage per cooldown. Both methods stop before the game
 * starts, and after game over once this unit is dead.
 */
using UnityEngine;

public class AIDusmanAsker : MonoBehaviour
{
    public GameObject Target;
    private GameObject GameManager;
    public UnitStates currentState;
    private Animator anim;
    public float fireCountdown;

    public float viewRange = 70f;
    public float attackRange = 5f;
    public float moveSpeed = 5f;
    private float attackDamage = 20f;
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
        // Starts facing the world origin, which is the point the unit heads for while it has no
        // target.
        transform.LookAt(Vector3.zero);
    }

    void UpdateTarget()
    {
        // Returns early only when the game has not started, or when the game is over and this unit
        // is dead.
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
            // With no target, the unit turns toward Vector3.zero and walks to it at moveSpeed,
            // never stepping past it.
            anim.SetBool("isWalking", true);
            anim.SetBool("isAttacking", false);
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
                // The first hit comes at once because fireCountdown starts at 0. At fireRate 1,
                // each later hit follows one second after the last.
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
        // Moves straight toward the target's current position, clamped so the unit stops on it.
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, moveSpeed * Time.deltaTime);
    }

}
