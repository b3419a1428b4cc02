/*
 * Runs a player-side melee unit. A timer started in Start re-picks the nearest entry of the game
 * manager's DusmanListesi every half second and sets Target and currentState. Update reads that
 * state each frame to walk toward the target or hit it on a cooldown. A unit whose HealthScript
 * reports isDead skips both steps.
 */
using UnityEngine;

public class AIDostSovalye : MonoBehaviour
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
        // PlayerPrefs.GetInt returns 0 for an unset key, so a fresh save reads the first entry of
        // the damage table.
        attackDamage = StaticVariables.SovalyeDamagePerLevel[PlayerPrefs.GetInt("sovalyeattacklevel")];
        fireRate = 1f;
        GameManager = GameObject.Find("GameManager");
        anim = GetComponent<Animator>();
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
        // Looks at 2p, where p is the unit's own position, which turns the unit to face straight
        // away from the world origin.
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
            // The strict < keeps the first of two equally near enemies. An empty list leaves
            // nearestEnemy null, so neither branch below runs.
            if (distanceToEnemy < shortestDistance)
            {
                shortestDistance = distanceToEnemy;
                nearestEnemy = enemy;
            }
        }
        // An enemy beyond viewRange leaves Target and currentState unchanged. Both checks run in
        // the same call, so with the defaults an enemy 3 units away ends the call as Attacking.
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
                if (Target.GetComponent<HealthScript>().isDead == false)
                {
                    // fireCountdown starts at 0, so the first hit lands at once. After that it is
                    // reset to 1/fireRate, which is one second at fireRate 1.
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
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, moveSpeed * Time.deltaTime);
    }

}
