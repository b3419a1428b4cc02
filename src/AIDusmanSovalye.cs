/*
 * Controls an enemy knight that heads for the world origin until a player-side object from
 * KarakterListesi is within viewRange. It then chases the nearest one and hits it for 55 damage
 * each cooldown. A half-second InvokeRepeating call owns the choice of target and state, and
 * Update only acts on them. Neither method runs before the game starts, nor after game over once
 * this unit is dead.
 */
using UnityEngine;

public class AIDusmanSovalye : MonoBehaviour
{
    public GameObject Target;
    private GameObject GameManager;
    public UnitStates currentState;
    private Animator anim;
    public float fireCountdown;
    private HealthScript enemyhealth;

    public float viewRange = 70f;
    public float attackRange = 5f;
    public float moveSpeed = 5f;
    private float attackDamage = 55f;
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
        // Faces the origin at spawn, matching the direction the knight walks when no target is
        // set.
        transform.LookAt(Vector3.zero);
    }

    void UpdateTarget()
    {
        // GameStarted being false stops all retargeting. GameOverbool being true does not stop it
        // unless isDead is also true.
        if (GameManager.GetComponent<GameManager_CS>().GameStarted == false || (GameManager.GetComponent<GameManager_CS>().GameOverbool == true && GetComponent<HealthScript>().isDead == true))
        {
            return;
        }

        float shortestDistance = Mathf.Infinity;
        GameObject nearestEnemy = null;
        foreach (GameObject enemy in GameManager.GetComponent<GameManager_CS>().KarakterListesi)
        {
            float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);
            // Distance is measured fresh on each call, so the nearest pick follows moving units.
            // Ties go to the earlier list entry.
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
        // This is evaluated after the view check, so a target within 5 units leaves this call as
        // Attacking.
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

                // At fireRate 1 the reset value is one second. Because the countdown is drained in
                // the same frame as the reset, the next hit comes after one second of frame time.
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
