/*
 * Clicking an unlocked level object loads the level whose number is the object's name, so the name
 * must parse as an integer.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour
{
    public bool isUnlocked;

    void OnMouseDown()
    {
        if (isUnlocked)
        {
            Camera.main.GetComponent<Loading_Scene>().LoadLevel(int.Parse(this.gameObject.name));
        }
       
        
    }
}
