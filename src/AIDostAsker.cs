/*
 * Drives a friendly melee unit. Every half second a scan picks the nearest unit from the
 * GameManager_CS enemy list, sets Target and sets the state. Each frame, Update reads that state
 * and either walks toward the target or strikes it on a timer. Both the scan and Update stop once
 * this unit's HealthScript reports it dead.
 */
using UnityEngine;

public class AIDostAsker : MonoBehaviour
{
    public GameObject Target;
    GameObject GameManager;
    public UnitStates currentState;
    private Animator anim;
    public float viewRange = 70f;
    public float attackRange = 5f;
    public float moveSpeed = 5f;
    private float attackDamage = 15f;
    public float fireRate = 1f;
    public float fireCountdown;
    private AudioSource audio;
    public AudioClip attacksound;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        // The per-level damage table is indexed by the saved attack level; PlayerPrefs.GetInt
        // returns 0 for a missing key, so a fresh install uses the first entry.
        attackDamage = StaticVariables.AskerDamagePerLevel[PlayerPrefs.GetInt("askerattacklevel")];
        fireRate = 1f;
        GameManager = GameObject.Find("GameManager");
        anim = GetComponent<Animator>();
        // Retargeting runs every 0.5 seconds rather than every frame; Update only reads the Target
        // and currentState it leaves behind.
        InvokeRepeating("UpdateTarget", 0f, 0.5f);

        // Faces straight away from the world origin: a unit at (10, 0, 0) looks at (20, 0, 0).
        transform.LookAt(2 * transform.position - Vector3.zero);
    }

    void UpdateTarget()
    {
        if (GetComponent<HealthScript>().isDead == true)
        {
            return;
        }
        float shortestDistance = Mathf.Infinity;
        GameObject nearestUnit = null;
        foreach (GameObject DusmanUnit in GameManager.GetComponent<GameManager_CS>().DusmanListesi)
        {
            float distanceToUnit = Vector3.Distance(DusmanUnit.transform.position, transform.position);
            if (distanceToUnit < shortestDistance)
            {
                shortestDistance = distanceToUnit;
                nearestUnit = DusmanUnit;
            }
        }
        // An enemy within attackRange then overrides the Walking state set here; when no enemy is
        // in view, Target and currentState keep their previous values.
        if (nearestUnit != null && shortestDistance <= viewRange)
        {
            Target = nearestUnit;
            currentState = UnitStates.Walking;
            transform.LookAt(Target.transform.position);
        }
        if (nearestUnit != null && shortestDistance <= attackRange)
        {
            currentState = UnitStates.Attacking;
            transform.LookAt(Target.transform.position);
        }
        else
        {
            return;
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
            return;
        }
        if(currentState == UnitStates.Walking)
        {
            Walk();
        }
        if (currentState == UnitStates.Attacking && Target.GetComponent<HealthScript>().isDead == false)
        {
            if(fireCountdown <= 0f)
            {
                Attack();
                // With fireRate 1 the next hit comes 1 second later; the countdown is also reduced
                // in this same frame.
                fireCountdown = 1f / fireRate;
            }
            fireCountdown -= Time.deltaTime;
            
        }
    }

    public enum UnitStates
    {
        Walking,
        Attacking,
        Idle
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
