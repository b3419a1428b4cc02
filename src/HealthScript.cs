using UnityEngine;

/// <summary>
/// Keeps one unit's health and bar, and handles its death: rewarding gold for enemies and removing
/// the unit from the manager's lists.
/// </summary>
public class HealthScript : MonoBehaviour
{
    public float maxHealth;
    public float currentHealth;
    public GameObject HealthBar;

    private Animator anim;

    public GameManager_CS GameManager;
    public bool isPriced;
    public bool isDead;

    private AudioSource audioSource;
    public AudioClip deathsound;
    // Start is called before the first frame update
    void Start()
    {
        // The unit type is picked from the object name, so clone names must still contain these
        // substrings; any other name leaves maxHealth unchanged.
        if (this.gameObject.name.Contains("DostAsker")) // Bu birim Dost Askerse
        {

            anim = GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
            // The saved upgrade level indexes the health table and defaults to 0 when unset, so
            // each table needs an entry for every level that can be saved.
            maxHealth = StaticVariables.AskerHealthPerLevel[PlayerPrefs.GetInt("askerhealthlevel")];

        }
        else if (this.gameObject.name.Contains("DostOkcu")) // Bu birim Dost Okcuyse
        {

            anim = GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
            maxHealth = StaticVariables.OkcuHealthPerLevel[PlayerPrefs.GetInt("okcuhealthlevel")];
        }
        else if (this.gameObject.name.Contains("DostTank")) // Bu birim Dost Tank Ise
        {

            anim = GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
            maxHealth = StaticVariables.TankHealthPerLevel[PlayerPrefs.GetInt("tankhealthlevel")];
        }
        else if (this.gameObject.name.Contains("DostSovalye")) // Bu birim Dost Sovalye Ise
        {

            anim = GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
            maxHealth = StaticVariables.SovalyeHealthPerLevel[PlayerPrefs.GetInt("sovalyehealthlevel")];
        }
        else if (this.gameObject.name.Contains("Kral"))
        {
            anim = GetComponentInChildren<Animator>();
            audioSource = GetComponent<AudioSource>();
            maxHealth = 3000;

        }
        else if (this.gameObject.name.Contains("DusmanAsker")) // Bu birim Dusman Askerse
        {

            // Enemy branches never get an AudioSource, which is why only friendly units play the
            // death sound in Die.
            anim = GetComponent<Animator>();
            maxHealth = 150;
        }
        else if (this.gameObject.name.Contains("DusmanOkcu")) // Bu birim Dusman Okcu Ise
        {

            anim = GetComponent<Animator>();
            maxHealth = 100;
        }
        else if (this.gameObject.name.Contains("DusmanTank")) // Bu birim Dusman Tank Ise
        {

            anim = GetComponent<Animator>();
            maxHealth = 600;
        }
        else if (this.gameObject.name.Contains("DusmanSovalye")) // Bu birim Dusman Sovalye Ise
        {

            anim = GetComponent<Animator>();
            maxHealth = 400;
        }
        currentHealth = maxHealth;
        // The scene must have an object named "GameManager" that carries GameManager_CS.
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager_CS>();
    }

    private void Update()
    {
        // This clamp only holds the lower bound at 0; the upper bound is the value itself, so
        // health is never capped here.
        currentHealth = Mathf.Clamp(currentHealth, 0, currentHealth);
        // The bar eases a quarter of the way toward currentHealth / maxHealth each frame, so a
        // drop from 1.0 to 0.5 shows 0.875 after one frame.
        HealthBar.transform.localScale = Vector3.Lerp(HealthBar.transform.localScale, new Vector3(currentHealth / maxHealth, 1, 1), 0.25f);
        HealthBar.transform.parent.LookAt(transform.position + Camera.main.transform.forward);

        // Update calls Die only while health is at zero and the unit is not yet marked dead; a
        // killing hit marks it in TakeDamage.
        if (currentHealth <= 0f && !isDead)
        {
            Die();
        }
    }
    public void TakeDamage(float amount)
    {
        currentHealth -= amount;
        // If the object has no health left and is not yet marked dead, handle its death
        if (currentHealth <= 0f && !isDead)
        {
            // Set the isDead variable to true to indicate that the object has died
            isDead = true;
            // Set the current health to 0
            currentHealth = 0f;
            // Call the Die() method to handle the object's death
            Die();
            anim.SetBool("isDead", true);
        }
    }
    public void Die()
    {
        if (this.gameObject.tag == "DostUnit") // Bu birim Dost Birimse
        {
            audioSource.clip = deathsound;
            audioSource.Play();
            // The king is matched here by exact name and destroyed at once, so King becomes null
            // and the manager sees a defeat; other friendly units stay 3 s for the death effects.
            if (this.gameObject.name == "Kral")
            {
                GameManager.KarakterListesi.Remove(this.gameObject);
                Destroy(this.gameObject);
            }
            else
            {
                GameManager.KarakterListesi.Remove(this.gameObject);
                Destroy(this.gameObject, 3f);
            }
        }
        else if (this.gameObject.tag == "Dusman") // Bu birim Dusmansa
        {
            if (isPriced == false)
            {
                if (this.gameObject.name.Contains("DusmanAsker")) // Bu birim Dusman Askerse
                {
                    GameManager.CurrentGold += 50;
                    isPriced = true;
                }
                if (this.gameObject.name.Contains("DusmanOkcu")) // Bu birim Dusman Okcuse
                {
                    GameManager.CurrentGold += 75;
                    isPriced = true;
                }
                if (this.gameObject.name.Contains("DusmanTank")) // Bu birim Dusman Tankse
                {
                    GameManager.CurrentGold += 125;
                    isPriced = true;
                }
                if (this.gameObject.name.Contains("DusmanSovalye")) // Bu birim Dusman Sovalyese
                {
                    GameManager.CurrentGold += 175;
                    isPriced = true;
                }
                // The enemy leaves the list at once, so the win check counts it as gone during the
                // 1.5 s before it is destroyed.
                GameManager.DusmanListesi.Remove(this.gameObject);
                Destroy(this.gameObject, 1.5f);
            }
        }
    }
}
