/*
 * Runs one battle level: a countdown holds play back, then mouse clicks place bought units, and
 * the level ends in victory or defeat. Update decides from the click position whether placement is
 * armed. InstantiateUnit then raycasts onto objects tagged Ground and spends CurrentGold at the
 * CurrentPrice set by UnitSec. HealthScript.Die adds gold for destroyed Dusman units and removes
 * dead units from DusmanListesi and KarakterListesi, so those list counts drive the end checks.
 * The GameOver coroutine shows the result panel and stars, and FinishLevel handles the result and
 * pause buttons, storing gems and progress in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager_CS : MonoBehaviour
{
    /// <summary>
    /// Seconds left before play starts; Update counts it down and sets GameStarted once it reaches
    /// zero.
    /// </summary>
    public float Gerisayac = 3f;
    public GameObject[] UnitPrefabs;
    public GameObject CurrentUnit;
    /// <summary>
    /// Armed by a click within 50 units of origin; while true, Update calls InstantiateUnit every
    /// frame until a unit is placed.
    /// </summary>
    public bool created;

    public List<GameObject> KarakterListesi;
    /// <summary>
    /// Filled from the objects tagged Dusman in Start; once HealthScript.Die has removed every
    /// entry, the level ends as a victory.
    /// </summary>
    public List<GameObject> DusmanListesi;


    public GameObject origin;

    /// <summary>
    /// The mouse position in world space, made relative to origin so its magnitude is the distance
    /// from origin.
    /// </summary>
    public Vector3 v3Pos;





    public GameObject Alan;
    public GameObject King;



    /// <summary>
    /// Starts at the per-level amount in Start, drops by CurrentPrice for each placed unit, and
    /// rises when HealthScript.Die rewards a destroyed Dusman unit.
    /// </summary>
    public int CurrentGold;

    public int CurrentPrice;

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;



    public GameObject VictoryPanel;
    public GameObject DefeatPanel;

    /// <summary>
    /// Set together with starting GameOver so the end coroutine runs only once and Update stops
    /// taking input and refreshing the labels.
    /// </summary>
    public bool GameOverbool;

    public UnityEngine.UI.Text DusmanSayisiText;
    public UnityEngine.UI.Text GoldText;

    public int FinishGem;
    public UnityEngine.UI.Text FinishGemText;

    public GameObject odullureklam;
    public AudioSource audio;
    public AudioClip Hornsound;


    public bool GameStarted = false;
    public UnityEngine.UI.Text GeriSayim;

    public GameObject WatchAdButton;
    public GameObject ApplyMenu;

    void Start()
    {
        // Time.timeScale is global and survives scene loads, so a pause from FinishLevel(5) is
        // undone here.
        Time.timeScale = 1f;
        odullureklam = GameObject.Find("OdulluReklam");
        audio = GetComponent<AudioSource>();
        audio.PlayOneShot(Hornsound);
        created = false;
        GameObject[] dusmanlar = GameObject.FindGameObjectsWithTag("Dusman");
        foreach (GameObject item in dusmanlar)
        {
            DusmanListesi.Add(item);
        }
        
        // Starting gold is indexed by the scene's build index, so GoldPerLevel needs an entry for
        // every level scene.
        CurrentGold = StaticVariables.GoldPerLevel[UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex];
        KarakterListesi.Add(GameObject.Find("Kral"));
  
        PlayGamesScript.playGamesScript.OpenSave(true);
        
    }
    void Update()
    {
        if (GameStarted == false)
        {
            Gerisayac -= Time.deltaTime;
            // The cast truncates, so the label reads 2, then 1, then 0 as the timer falls from 3;
            // at 1.7 it shows "1".
            int sayi = (int)Gerisayac;
            GeriSayim.text = sayi.ToString();
            if (Gerisayac <= 0)
            {
                GeriSayim.enabled = false;
                GameStarted = true;
            }
        }
        else if (GameStarted == true && GameOverbool == false)
        {

            // ScreenToWorldPoint uses z as the distance from the camera, so the point is taken 117
            // units in front of it.
            v3Pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 117);
            v3Pos = Camera.main.ScreenToWorldPoint(v3Pos);






            v3Pos = v3Pos - origin.transform.position;









            if (Input.GetMouseButtonDown(0))
            {
                // A click within 50 units of origin arms placement and hides Alan; any click
                // farther away disarms it and shows Alan again.
                if (v3Pos.magnitude < 50f)
                {
                    created = true;
                    Alan.SetActive(false);

                }
                else
                {
                    Alan.SetActive(true);
                    created = false;
                }
            }








            // InstantiateUnit clears created only after a successful placement, so a raycast that
            // misses Ground or too little gold makes it retry on the following frames.
            if (created == true)
            {
                InstantiateUnit();

            }
            // The defeat check runs first and sets GameOverbool, so if the King and the last
            // Dusman disappear in the same frame the result is a defeat.
            if (King == null && GameOverbool == false)
            {
                StartCoroutine(GameOver(false));
                GameOverbool = true;
            }
            if (DusmanListesi.Count == 0 && GameOverbool == false)
            {
                StartCoroutine(GameOver(true));
                // Stores the next build index as the unlocked level unless a higher one is already
                // saved: winning scene 3 with "level" at 3 stores 4, and with "level" at 6 nothing
                // changes.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1 >= PlayerPrefs.GetInt("level"))
                {
                    PlayerPrefs.SetInt("level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
                }
                GameOverbool = true;
            }

            DusmanSayisiText.text = DusmanListesi.Count.ToString();
            GoldText.text = CurrentGold.ToString();
        }
    }

    public void InstantiateUnit()
    {
        Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit rh;
        if (Physics.Raycast(r, out rh)) // Ray bir şeye çarptı
        {

            if (rh.transform.tag == "Ground") // Rayın çarptığı şey yerse
            {
                // With 100 gold and a price of 75, the unit spawns and 25 gold remains; the next
                // placement then only logs.
                if (CurrentPrice <= CurrentGold)
                {
                    audio.Play();
                    GameObject obj = Instantiate(CurrentUnit, rh.point, Quaternion.identity);
                    KarakterListesi.Add(obj);
                    CurrentGold -= CurrentPrice;
                    created = false;
                }
                else
                {
                    Debug.Log("Yeterli Para Yok");
                }

            }
        }
    }

    public void UnitSec(int gelenbuton)
    {

        // Buttons 0 to 3 pick the prefab and the price at the same index; any other value keeps
        // the previous choice.
        if (gelenbuton == 0)
        {
            CurrentUnit = UnitPrefabs[0];
            CurrentPrice = StaticVariables.UnitPrices[0];
        }
        else if (gelenbuton == 1)
        {
            CurrentUnit = UnitPrefabs[1];
            CurrentPrice = StaticVariables.UnitPrices[1];
        }
        else if (gelenbuton == 2)
        {
            CurrentUnit = UnitPrefabs[2];
            CurrentPrice = StaticVariables.UnitPrices[2];
        }
        else if (gelenbuton == 3)
        {
            CurrentUnit = UnitPrefabs[3];
            CurrentPrice = StaticVariables.UnitPrices[3];
        }
    }
    public IEnumerator GameOver(bool success)
    {
        Debug.Log(success);
        if (success == true)
        {
            Debug.Log("Kazandın");
            // The King's remaining health picks the reward: above 2000 gives 10 gems and three
            // stars, above 1000 gives 7 and two, and above 0 gives 5 and one.
            if (King.GetComponent<HealthScript>().currentHealth > 2000)
            {


                FinishGem = 10;
                VictoryPanel.SetActive(true);
                FinishGemText.text = FinishGem.ToString();
                // Stars appear one at a time, 0.35 s apart, after the panel and gem text are
                // shown.
                yield return new WaitForSeconds(0.35f);
                star1.SetActive(true);
                yield return new WaitForSeconds(0.35f);
                star2.SetActive(true);
                yield return new WaitForSeconds(0.35f);
                star3.SetActive(true);

            }
            else if (King.GetComponent<HealthScript>().currentHealth > 1000)
            {

                FinishGem = 7;
                VictoryPanel.SetActive(true);
                FinishGemText.text = FinishGem.ToString();
                yield return new WaitForSeconds(0.35f);
                star1.SetActive(true);
                yield return new WaitForSeconds(0.35f);
                star2.SetActive(true);
                star3.SetActive(false);
            }
            else if (King.GetComponent<HealthScript>().currentHealth > 0)
            {

                FinishGem = 5;
                VictoryPanel.SetActive(true);
                FinishGemText.text = FinishGem.ToString();
                yield return new WaitForSeconds(0.35f);
                star1.SetActive(true);
                star2.SetActive(false);
                star3.SetActive(false);
            }
        }
        else
        {
            DefeatPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Handles the result and pause menu buttons by number; 6 and 7 are tested even after an
    /// earlier branch matched, and every call ends with OpenSave(true).
    /// </summary>
    public void FinishLevel(int gelenbuton)
    {
        WatchAdButton = GameObject.Find("Reklamizle");
        if (gelenbuton == 1)
        {

            PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") + FinishGem);
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
        }
        else if (gelenbuton == 2)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

        }
        else if (gelenbuton == 3)
        {
            // Button 3 starts the rewarded video through the OdulluReklam object found in Start
            // and hides the Reklamizle button found at the top of this method.
            odullureklam.GetComponent<OdulluReklam>().RewardVideoGoster();
            PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") + FinishGem);

            WatchAdButton.SetActive(false);
        }
        else if (gelenbuton == 4)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
        else if (gelenbuton == 5)
        {
            ApplyMenu.SetActive(true);
            // Pausing with timeScale 0 also stops the countdown and WaitForSeconds, since both run
            // on scaled time; buttons 6 and 7 restore it.
            Time.timeScale = 0f;
        }
        if (gelenbuton == 6)
        {
            Time.timeScale = 1f;
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
        if (gelenbuton == 7)
        {
            ApplyMenu.SetActive(false);
            Time.timeScale = 1f;
        }
        PlayGamesScript.playGamesScript.OpenSave(true);
    }













}
