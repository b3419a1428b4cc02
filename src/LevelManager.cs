/*
 * Unlocks and colours the level selection objects from saved progress: children of Leveller up to
 * the stored "level" count are marked unlocked, then each child gets the locked or unlocked
 * material.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject Leveller;

    public Material unlocked;

    public Material locked;

    public int currentlevel;

    void Start()
    {
        // Without a saved value one level is open; "level" 3 unlocks children 0, 1 and 2, and
        // Leveller needs at least that many children.
        currentlevel = PlayerPrefs.GetInt("level", 1);
        for (int i = 0; i < currentlevel; i++)
        {
            Leveller.transform.GetChild(i).GetComponent<LevelScript>().isUnlocked  = true;
        }
        for (int i = 0; i < Leveller.transform.childCount; i++)
        {
            if (!Leveller.transform.GetChild(i).GetComponent<LevelScript>().isUnlocked)
            {
                Leveller.transform.GetChild(i).GetComponent<MeshRenderer>().material = locked;
            }
            else
            {
                Leveller.transform.GetChild(i).GetComponent<MeshRenderer>().material = unlocked;
            }
        }
        
    }
    void Update()
    {
        
        

    }
}
