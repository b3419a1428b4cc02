/*
 * Moves a tagged projectile forward and damages the first object of the opposite side that it
 * touches. The tag, set before Start runs, chooses both the damage value and which tag counts as a
 * hit.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Rigidbody fizik;
    public float attackDamage;

    // Start is called before the first frame update
    void Start()
    {
        fizik = GetComponent<Rigidbody>();
        if (this.gameObject.tag == "DostUnit")
        {
            // Player shots scale with the saved archer attack level. Tags other than DostUnit and
            // Dusman keep the inspector value.
            attackDamage = StaticVariables.OkcuDamagePerLevel[PlayerPrefs.GetInt("okcuattacklevel")];
        }
        else if (this.gameObject.tag == "Dusman")
        {
            attackDamage = 30f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Force is added every frame, so the bullet keeps speeding up and the total push depends
        // on frame rate.
        fizik.AddForce(transform.forward * 25f);
    }

    void OnTriggerEnter(Collider other) 
    {
        if (this.gameObject.tag == "Dusman")
        {
            if (other.gameObject.tag == "DostUnit" && other.gameObject.GetComponent<HealthScript>() != null)
            {
                other.gameObject.GetComponent<HealthScript>().TakeDamage(attackDamage);
                Destroy(this.gameObject); 
            }
        }
        if(this.gameObject.tag == "DostUnit")
        {
            if (other.gameObject.tag == "Dusman" && other.gameObject.GetComponent<HealthScript>() != null)
            {
                other.gameObject.GetComponent<HealthScript>().TakeDamage(attackDamage);
                Destroy(this.gameObject);      
            }
        }
        // This runs on every trigger contact, hit or not, so a bullet that touches anything else
        // is removed three seconds later.
        Destroy(this.gameObject, 3);
    }
      
}
