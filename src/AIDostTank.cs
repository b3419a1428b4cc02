/*
 * Controls a player-side tank unit. Every half second UpdateTarget picks the closest object in the
 * game manager's DusmanListesi and sets Target and currentState. Each frame, Update either moves
 * toward that target or deals damage when fireCountdown runs out. While this unit's HealthScript
 * reports isDead, both the retarget and the frame work stop.
 */
using UnityEngine;

public class AIDostTank : MonoBehaviour
{
    public GameObject Target;
    private GameObject GameManager;
    public UnitStates currentState;
    private Animator anim;
    public float fireCountdown;
    private AudioSource audio;
    public AudioClip attacksound;

    public float viewRange = 70f;
    public float attackRange = 5f;
    public float moveSpeed = 5f;
    private float attackDamage = 15f;
    public float fireRate = 1f;

    public enum UnitStates
    {
        Walking,
        Attacking,
        Idle
    }

    void Start()
    {
        audio = GetComponent<AudioSource>();
        // Damage is read from the tank table at the saved upgrade level, and an unset key reads as
        // level 0.
        attackDamage = StaticVariables.TankDamagePerLevel[PlayerPrefs.GetInt("tankattacklevel")];
        fireRate = 1f;
        GameManager = GameObject.Find("GameManager");
        anim = GetComponent<Animator>();
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
        // 2 * position - Vector3.zero is a point further out along the line from the origin, so
        // the tank starts facing outward.
        transform.LookAt(2 * transform.position - Vector3.zero);
    }

    void UpdateTarget()
    {

        if (GetComponent<HealthScript>().isDead == true)
        {
            return;
        }

        float shortestDistance = Mathf.Infinity;
        GameObject nearestEnemy = null;
        foreach (GameObject enemy in GameManager.GetComponent<GameManager_CS>().DusmanListesi)
        {
            float distanceToEnemy = Vector3.Distance(enemy.transform.position, transform.position);
            if (distanceToEnemy < shortestDistance)
            {
                shortestDistance = distanceToEnemy;
                nearestEnemy = enemy;
            }
        }
        // Target is only replaced when the nearest enemy is within viewRange. Otherwise the old
        // Target and state remain.
        if (nearestEnemy != null && shortestDistance <= viewRange)
        {
            Target = nearestEnemy;
            currentState = UnitStates.Walking;
            transform.LookAt(Target.transform.position);
        }
        // This runs after the view check, so an enemy within attackRange ends the call as
        // Attacking rather than Walking.
        if (nearestEnemy != null && shortestDistance <= attackRange)
        {
            currentState = UnitStates.Attacking;
            transform.LookAt(Target.transform.position);
        }
    }

    void Update()
    {
        if (GetComponent<HealthScript>().isDead == true)
        {
            return;
        }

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
                // No damage is dealt to a target that is already dead, and the countdown pauses
                // while that holds.
                if (Target.GetComponent<HealthScript>().isDead == false)
                {
                    if (fireCountdown <= 0f)
                    {
                        Attack();
                        fireCountdown = 1f / fireRate;
                    }
                    fireCountdown -= Time.deltaTime;
                }
            }
        }
    }

    void Attack()
    {
        audio.PlayOneShot(attacksound);
        anim.SetBool("isAttacking", true);
        anim.SetBool("isWalking", false);
        Target.GetComponent<HealthScript>().TakeDamage(attackDamage);
    }

    void Walk()
    {
        anim.SetBool("isWalking", true);
        anim.SetBool("isAttacking", false);
        // Each frame moves at most moveSpeed * deltaTime and never passes the target's position.
        // For example, at 5 units/s and 60 fps that is about 0.083 units per frame.
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, moveSpeed * Time.deltaTime);
    }

}
