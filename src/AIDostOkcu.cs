/*
 * Drives a friendly ranged unit with the same half-second nearest-enemy scan and per-frame state
 * handling as AIDostAsker. Its attack spawns an arrow object at ArrowSpawn instead of applying
 * damage directly. The arrow takes this unit's rotation, which the scan has just pointed at the
 * target.
 */
using UnityEngine;

public class AIDostOkcu : MonoBehaviour
{
    public GameObject Target;
    GameObject GameManager;
    public UnitStates currentState;
    private Animator anim;
    public float viewRange = 70f;
    /// <summary>
    /// Because attackRange is below viewRange, enemies 50 to 70 units away are walked toward, and
    /// closer ones are shot at.
    /// </summary>
    public float attackRange = 50f;
    public float moveSpeed = 5f;
    public GameObject ArrowPrefab;
    public float fireCountdown;
    public GameObject ArrowSpawn;
    private AudioSource audio;
    public AudioClip attacksound;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        GameManager = GameObject.Find("GameManager");
        anim = GetComponent<Animator>();
        InvokeRepeating("UpdateTarget", 0f, 0.5f);

        transform.LookAt(2 * transform.position - Vector3.zero);
    }

    void UpdateTarget()
    {
        if(GetComponent<HealthScript>().isDead == true)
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
        if (currentState == UnitStates.Walking)
        {
            Walk();
        }
        // Firing continues only while the target's HealthScript reports it alive; a dead target
        // stops the arrows but leaves the state at Attacking until the next scan.
        if (currentState == UnitStates.Attacking && Target.GetComponent<HealthScript>().isDead == false)
        {
            if (fireCountdown <= 0f)
            {
                Attack();
                // The interval between arrows is a fixed 1.8 seconds; this unit has no fireRate
                // field.
                fireCountdown = 1.8f;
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
        anim.SetBool("isAttacking", true);
        anim.SetBool("isWalking", false);

        // The arrow spawns with this unit's rotation, which UpdateTarget last set with LookAt
        // toward the target.
        GameObject bullet = Instantiate(ArrowPrefab, ArrowSpawn.transform.position, transform.rotation);
        // The spawned arrow gets the DostUnit tag in place of the prefab's own tag.
        bullet.tag = "DostUnit";
        audio.PlayOneShot(attacksound);
    }
    void Walk()
    {
        anim.SetBool("isWalking", true);
        anim.SetBool("isAttacking", false);
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, moveSpeed * Time.deltaTime);
    }
}
