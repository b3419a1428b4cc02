/*
 * Runs an upgrade screen where each of four units has an attack level and a health level, bought
 * with gems. The levels and the gem balance are stored in PlayerPrefs. Start seeds any missing
 * keys, ShowPanel loads one unit's levels and next costs into shared fields, and Update redraws
 * the bars, labels and buttons from those fields every frame. PlusStatAttack and PlusStatHealth
 * raise a level, charge gems and persist the result. The selected unit is remembered only through
 * unitnametext.text, so ShowPanel must run before either upgrade method can apply a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatManager : MonoBehaviour
{
    /// <summary>
    /// Top level for both stats: Update scales each bar by level / maxLevel and disables the plus
    /// button at this value. The cost arrays have five entries, so while this stays 5 only levels 1
    /// to 4 are used as indexes.
    /// </summary>
    public int maxLevel=5;
    /// <summary>
    /// Gem cost of the next upgrade, indexed by the current level: at level 1 a Swordsman stat
    /// costs AskerGemPerLevel[1] = 20. Index 0 is never read because stored levels start at 1, and
    /// the other three arrays share this layout.
    /// </summary>
    private int[] AskerGemPerLevel = { 0, 20, 30, 40, 50 };
    private int[] OkcuGemPerLevel = { 0, 20, 30, 40, 50};
    private int[] SovalyeGemPerLevel = { 0, 30, 40, 50, 60 };
    private int[] TankGemPerLevel = { 0, 50, 75, 100, 125 };
 
    /// <summary>
    /// attackstats and healthstats mirror the selected unit's stored levels. EnoughGemForAttack and
    /// EnoughGemForHealth hold the cost of the next level, or 0 when that stat is maxed. ShowPanel
    /// and the upgrade methods write these fields, and Update displays them.
    /// </summary>
    public int attackstats,healthstats,EnoughGemForAttack,EnoughGemForHealth;
    public GameObject statinfopanel;
    public Text unitnametext,leveltext1,leveltext2;
    public GameObject Levelimage1,Levelimage2;
    public Text gemtext1,gemtext2;
    public Text GemCount;
    /// <summary>
    /// Read once in Start; the displayed balance and the purchase checks read PlayerPrefs directly
    /// instead.
    /// </summary>
    public int Gem;

    /// <summary>
    /// ShowPanel indexes this with 0 to 3 for Swordsman, Archer, Knight and Tank, so it needs at
    /// least four sprites.
    /// </summary>
    public Sprite[] statimages;
    
    public GameObject statimage;
    
    /// <summary>
    /// Update enables or disables these every frame, depending on whether the matching stat has
    /// reached maxLevel.
    /// </summary>
    public Button plusattack, plushealth;

    // Start is called before the first frame update
    void Start()
    {

        // Each SetInt(key, GetInt(key, default)) writes the default only when the key is missing
        // and otherwise rewrites the same value. A first run therefore starts with 100 gems and
        // every stat at level 1, while later runs keep their progress.
        PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem", 100));
        Gem = PlayerPrefs.GetInt("Gem");

        PlayerPrefs.SetInt("askerattacklevel", PlayerPrefs.GetInt("askerattacklevel", 1));
        PlayerPrefs.SetInt("askerhealthlevel", PlayerPrefs.GetInt("askerhealthlevel", 1));
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("okcuattacklevel", PlayerPrefs.GetInt("okcuattacklevel", 1));
        PlayerPrefs.SetInt("okcuhealthlevel", PlayerPrefs.GetInt("okcuhealthlevel", 1));
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("sovalyeattacklevel", PlayerPrefs.GetInt("sovalyeattacklevel", 1));
        PlayerPrefs.SetInt("sovalyehealthlevel", PlayerPrefs.GetInt("sovalyehealthlevel", 1));
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("tankattacklevel", PlayerPrefs.GetInt("tankattacklevel", 1));
        PlayerPrefs.SetInt("tankhealthlevel", PlayerPrefs.GetInt("tankhealthlevel", 1));
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Rebuilds the panel from the shared fields each frame. A bar's x scale is level / maxLevel,
    /// so level 3 of 5 gives 0.6 with the label "3 / 5". The maxed checks run after the label
    /// writes, so "Maxed Out" and "Full" replace those labels, and a plus button is re-enabled
    /// whenever its stat is below the cap.
    /// </summary>
    private void Update()
    {
        Levelimage1.transform.localScale = new Vector3((float)attackstats/maxLevel, 1,1);
        leveltext1.text = attackstats + " / " + maxLevel;

        Levelimage2.transform.localScale = new Vector3((float)healthstats/maxLevel, 1,1);
        leveltext2.text = healthstats + " / " + maxLevel;

        // Reading PlayerPrefs here instead of the Gem field lets gem changes from upgrades or
        // StoreManager purchases show on the next frame.
        GemCount.text = PlayerPrefs.GetInt("Gem").ToString();

        if (healthstats == maxLevel)
        {
            leveltext2.text = "Maxed Out";
            gemtext2.text = "Full";
            plushealth.interactable = false;
        }
        else 
        {
            gemtext2.text = EnoughGemForHealth.ToString();
            plushealth.interactable = true;
        }
        if (attackstats == maxLevel)
        {
            leveltext1.text = "Maxed Out";
            gemtext1.text = "Full";
            plusattack.interactable = false;
        }
        else
        {   
            gemtext1.text = EnoughGemForAttack.ToString();
            plusattack.interactable = true;
        }


    }

    /// <summary>
    /// Opens the panel for one unit: 1 is Swordsman, 2 Archer, 3 Knight and 4 Tank, and any other
    /// value changes nothing. It loads that unit's two stored levels and sets each next cost from
    /// the unit's cost table. A stat already at maxLevel gets a cost of 0 instead, which also keeps
    /// the table from being indexed at 5.
    /// </summary>
    public void ShowPanel(int gelenbuton)
    {
        if (gelenbuton==1)
        {
            // Turning the panel off before on makes it go through a disable and enable cycle even
            // when it is already shown.
            statinfopanel.SetActive(false);
            statinfopanel.SetActive(true);

            // The upgrade methods match this exact text to pick the unit's keys and cost table.
            unitnametext.text = "Swordsman";

            statimage.GetComponent<Image>().sprite = statimages[0];
            attackstats = PlayerPrefs.GetInt("askerattacklevel");
            healthstats = PlayerPrefs.GetInt("askerhealthlevel");

            // Example: a stored attack level of 2 gives EnoughGemForAttack = AskerGemPerLevel[2] =
            // 30.
            if (attackstats == maxLevel) { EnoughGemForAttack = 0; }
            else { EnoughGemForAttack = AskerGemPerLevel[PlayerPrefs.GetInt("askerattacklevel")]; }

            if (healthstats == maxLevel) { EnoughGemForHealth = 0; }
            else { EnoughGemForHealth = AskerGemPerLevel[PlayerPrefs.GetInt("askerhealthlevel")]; }
        }

        // Same steps as the Swordsman branch, using the okcu keys, OkcuGemPerLevel and sprite 1.
        if (gelenbuton == 2)
        {
            statinfopanel.SetActive(false);
            statinfopanel.SetActive(true);

            unitnametext.text = "Archer";

            statimage.GetComponent<Image>().sprite = statimages[1];
            attackstats = PlayerPrefs.GetInt("okcuattacklevel");
            healthstats = PlayerPrefs.GetInt("okcuhealthlevel");

            if (attackstats == maxLevel) { EnoughGemForAttack = 0; }
            else { EnoughGemForAttack = OkcuGemPerLevel[PlayerPrefs.GetInt("okcuattacklevel")]; }

            if (healthstats == maxLevel) { EnoughGemForHealth = 0; }
            else { EnoughGemForHealth = OkcuGemPerLevel[PlayerPrefs.GetInt("okcuhealthlevel")]; }
        }

        // Same steps, using the sovalye keys, SovalyeGemPerLevel and sprite 2.
        if (gelenbuton == 3)
        {
            statinfopanel.SetActive(false);
            statinfopanel.SetActive(true);

            unitnametext.text = "Knight";
            
            statimage.GetComponent<Image>().sprite = statimages[2];
            attackstats = PlayerPrefs.GetInt("sovalyeattacklevel");
            healthstats = PlayerPrefs.GetInt("sovalyehealthlevel");

            if (attackstats == maxLevel) { EnoughGemForAttack = 0; }
            else { EnoughGemForAttack = SovalyeGemPerLevel[PlayerPrefs.GetInt("sovalyeattacklevel")]; }

            if (healthstats == maxLevel) { EnoughGemForHealth = 0; }
            else { EnoughGemForHealth = SovalyeGemPerLevel[PlayerPrefs.GetInt("sovalyehealthlevel")]; }
        }


        // Same steps, using the tank keys, TankGemPerLevel and sprite 3.
        if (gelenbuton == 4)
        {
            statinfopanel.SetActive(false);
            statinfopanel.SetActive(true);

            unitnametext.text = "Tank";

            statimage.GetComponent<Image>().sprite = statimages[3];
            attackstats = PlayerPrefs.GetInt("tankattacklevel");
            healthstats = PlayerPrefs.GetInt("tankhealthlevel");

            if (attackstats == maxLevel) { EnoughGemForAttack = 0; }
            else { EnoughGemForAttack = TankGemPerLevel[PlayerPrefs.GetInt("tankattacklevel")]; }

            if (healthstats == maxLevel) { EnoughGemForHealth = 0; }
            else { EnoughGemForHealth = TankGemPerLevel[PlayerPrefs.GetInt("tankhealthlevel")]; }
        }
    }
    /// <summary>
    /// Buys one attack level for the unit named in unitnametext. The affordability test reads the
    /// cost straight from the table at the stored level. The amount charged is EnoughGemForAttack,
    /// which ShowPanel and each purchase set to that same table entry.
    /// </summary>
    public void PlusStatAttack()
    {
        // Guards against raising past maxLevel, even though Update already disables the button at
        // the cap.
        if (attackstats < maxLevel)
        {
            // Example: a Swordsman at attack 2 with 100 gems passes 100 >= AskerGemPerLevel[2] =
            // 30. The level becomes 3, the balance drops to 70, and the next cost becomes
            // AskerGemPerLevel[3] = 40.
            if (unitnametext.text == "Swordsman" && PlayerPrefs.GetInt("Gem") >= AskerGemPerLevel[PlayerPrefs.GetInt("askerattacklevel")])
            {
                // The new level is written first and attackstats is re-read from PlayerPrefs, so
                // the field and the stored value agree.
                PlayerPrefs.SetInt("askerattacklevel", PlayerPrefs.GetInt("askerattacklevel") + 1);
                attackstats = PlayerPrefs.GetInt("askerattacklevel");
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") - EnoughGemForAttack);

                // Skipped on reaching maxLevel, which would index past the table.
                // EnoughGemForAttack then keeps its old value while Update shows "Full".
                if (attackstats < maxLevel) { EnoughGemForAttack = AskerGemPerLevel[PlayerPrefs.GetInt("askerattacklevel")]; }

                PlayerPrefs.Save();
                // After the local save, calls OpenSave(true) on the PlayGamesScript component of
                // the same GameObject.
                this.GetComponent<PlayGamesScript>().OpenSave(true);
            }
            else if (unitnametext.text == "Archer" && PlayerPrefs.GetInt("Gem") >= OkcuGemPerLevel[PlayerPrefs.GetInt("okcuattacklevel")])
            {
                // The Archer, Knight and Tank branches repeat the Swordsman steps with their own
                // keys and cost tables.
                PlayerPrefs.SetInt("okcuattacklevel", PlayerPrefs.GetInt("okcuattacklevel") + 1);
                attackstats = PlayerPrefs.GetInt("okcuattacklevel");
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") - EnoughGemForAttack);

                if (attackstats < maxLevel) { EnoughGemForAttack = OkcuGemPerLevel[PlayerPrefs.GetInt("okcuattacklevel")]; }

                PlayerPrefs.Save();
                this.GetComponent<PlayGamesScript>().OpenSave(true);
            }
            else if (unitnametext.text == "Knight" && PlayerPrefs.GetInt("Gem") >= SovalyeGemPerLevel[PlayerPrefs.GetInt("sovalyeattacklevel")])
            {
                PlayerPrefs.SetInt("sovalyeattacklevel", PlayerPrefs.GetInt("sovalyeattacklevel") + 1);
                attackstats = PlayerPrefs.GetInt("sovalyeattacklevel");
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") - EnoughGemForAttack);

                if (attackstats < maxLevel) { EnoughGemForAttack = SovalyeGemPerLevel[PlayerPrefs.GetInt("sovalyeattacklevel")]; }

                PlayerPrefs.Save();
                this.GetComponent<PlayGamesScript>().OpenSave(true);
            }
            else if (unitnametext.text == "Tank" && PlayerPrefs.GetInt("Gem") >= TankGemPerLevel[PlayerPrefs.GetInt("tankattacklevel")])
            {
                PlayerPrefs.SetInt("tankattacklevel", PlayerPrefs.GetInt("tankattacklevel") + 1);
                attackstats = PlayerPrefs.GetInt("tankattacklevel");
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") - EnoughGemForAttack);

                if (attackstats < maxLevel) { EnoughGemForAttack = TankGemPerLevel[PlayerPrefs.GetInt("tankattacklevel")]; }

                PlayerPrefs.Save();
                this.GetComponent<PlayGamesScript>().OpenSave(true);
            }
            else Debug.Log("Yeterli Gem Yok");

        }      
        // Runs whether or not a level was bought. The logged else above is reached when gems are
        // short or when the name text matches none of the four units.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Health counterpart of PlusStatAttack, using the health level keys, healthstats and
    /// EnoughGemForHealth. Example: a Tank at health 1 with 60 gems passes 60 &gt;=
    /// TankGemPerLevel[1] = 50. Health becomes 2, the balance drops to 10, and the next cost is 75.
    /// </summary>
    public void PlusStatHealth()
    {
        if (healthstats < maxLevel)
        {
            if (unitnametext.text == "Swordsman" && PlayerPrefs.GetInt("Gem") >= AskerGemPerLevel[PlayerPrefs.GetInt("askerhealthlevel")])
            {
                PlayerPrefs.SetInt("askerhealthlevel", PlayerPrefs.GetInt("askerhealthlevel") + 1);
                healthstats = PlayerPrefs.GetInt("askerhealthlevel");
                // Charges EnoughGemForHealth, the cost that ShowPanel or the last purchase stored
                // for the level just passed.
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") - EnoughGemForHealth);

                if (healthstats < maxLevel) { EnoughGemForHealth = AskerGemPerLevel[PlayerPrefs.GetInt("askerhealthlevel")]; }

                PlayerPrefs.Save();
                this.GetComponent<PlayGamesScript>().OpenSave(true);
            }
            else if (unitnametext.text == "Archer" && PlayerPrefs.GetInt("Gem") >= OkcuGemPerLevel[PlayerPrefs.GetInt("okcuhealthlevel")])
            {
                PlayerPrefs.SetInt("okcuhealthlevel", PlayerPrefs.GetInt("okcuhealthlevel") + 1);
                healthstats = PlayerPrefs.GetInt("okcuhealthlevel");
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") - EnoughGemForHealth);

                if (healthstats < maxLevel) { EnoughGemForHealth = OkcuGemPerLevel[PlayerPrefs.GetInt("okcuhealthlevel")]; }

                PlayerPrefs.Save();
                this.GetComponent<PlayGamesScript>().OpenSave(true);
            }
            else if (unitnametext.text == "Knight" && PlayerPrefs.GetInt("Gem") >= SovalyeGemPerLevel[PlayerPrefs.GetInt("sovalyehealthlevel")])
            {
                PlayerPrefs.SetInt("sovalyehealthlevel", PlayerPrefs.GetInt("sovalyehealthlevel") + 1);
                healthstats = PlayerPrefs.GetInt("sovalyehealthlevel");
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") - EnoughGemForHealth);

                if (healthstats < maxLevel) { EnoughGemForHealth = SovalyeGemPerLevel[PlayerPrefs.GetInt("sovalyehealthlevel")]; }

                PlayerPrefs.Save();
                this.GetComponent<PlayGamesScript>().OpenSave(true);
            }
            else if (unitnametext.text == "Tank" && PlayerPrefs.GetInt("Gem") >= TankGemPerLevel[PlayerPrefs.GetInt("tankhealthlevel")])
            {
                PlayerPrefs.SetInt("tankhealthlevel", PlayerPrefs.GetInt("tankhealthlevel") + 1);
                healthstats = PlayerPrefs.GetInt("tankhealthlevel");
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") - EnoughGemForHealth);

                if (healthstats < maxLevel) { EnoughGemForHealth = TankGemPerLevel[PlayerPrefs.GetInt("tankhealthlevel")]; }

                PlayerPrefs.Save();
                this.GetComponent<PlayGamesScript>().OpenSave(true);
            }
            else Debug.Log("Yeterli Gem Yok");

            PlayerPrefs.Save();
        }

    }
}
