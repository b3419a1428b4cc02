/*
 * Runs an enemy archer. With no target it walks to the world origin, and every half second
 * UpdateTarget chooses the nearest object in KarakterListesi. Its attackRange of 50 against a
 * viewRange of 70 means it stops walking and shoots from far off. Each shot spawns an arrow object
 * instead of damaging the target directly.
 */
using UnityEngine;

public class AIDusmanOkcu : MonoBehaviour
{
    public GameObject Target;
    private GameObject GameManager;
    public UnitStates currentState;
    private Animator anim;
    public GameObject ArrowPrefab;
    public float fireCountdown;
    public GameObject ArrowSpawn;

    public float viewRange = 70f;
    public float attackRange = 50f;
    public float moveSpeed = 5f;

    public enum UnitStates
    {
        Walking,
        Attacking,
        Idle
    }

    void Start()
    {
        GameManager = GameObject.Find("GameManager");
        anim = GetComponent<Animator>();
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
        transform.LookAt(Vector3.zero);
    }

    void UpdateTarget()
    {
        // Returns early before the game starts, or once the game is over and this archer is dead.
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
        // An object between 50 and 70 units away is approached. Within 50, the check below
        // switches the archer to Attacking and it holds position.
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
                if (fireCountdown <= 0f)
                {
                    Attack();
                    // There is a fixed 1.8-second gap between shots. The first arrow is released
                    // as soon as Attacking begins, because fireCountdown starts at 0.
                    fireCountdown = 1.8f;
                }
                fireCountdown -= Time.deltaTime;
            }
        }
    }

    void Attack()
    {
        anim.SetBool("isAttacking", true);
        anim.SetBool("isWalking", false);
        // The arrow starts at ArrowSpawn and copies the archer's rotation, which UpdateTarget last
        // pointed at the target.
        GameObject Arrow = Instantiate(ArrowPrefab, ArrowSpawn.transform.position, transform.rotation);
        // The tag is set right after Instantiate and before the new object's Start runs, so a
        // script that reads the tag in Start already sees Dusman.
        Arrow.tag = "Dusman";
    }

    void Walk()
    {
        anim.SetBool("isWalking", true);
        anim.SetBool("isAttacking", false);
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, moveSpeed * Time.deltaTime);
    }

}
