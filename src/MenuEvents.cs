/*
 * Slides this object toward one of three anchor positions chosen by menu buttons, and toggles the
 * market panel and a direction arrow. ButonSec only changes the target and the UI, and Update
 * moves the object there over several frames.
 */
using UnityEngine;

public class MenuEvents : MonoBehaviour
{
    public Vector3 currentPosition;
    public GameObject MainPosition;
    public GameObject StatPosition;
    public GameObject MapPosition;

    public GameObject MarketPanel;

    public GameObject ArrowImage;
    void Start()
    {
        currentPosition = transform.position;
        ArrowImage.transform.parent.gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        // Each frame covers 30% of the remaining distance, so after three frames about 66% of the
        // way is done; the speed depends on the frame rate.
        transform.position = Vector3.Lerp(transform.position, currentPosition, 0.3f);
        
    }
    public void ButonSec(int gelenbuton)
    {

        if(gelenbuton == 1)
        {
            MarketPanel.SetActive(true);

        }
        if (gelenbuton == 2) // Ana Menüden Haritaya
        {
            // Buttons 2 and 3 place the arrow at mirrored x positions with rotations 180 degrees
            // apart; button 5 hides it again on the way back to MainPosition.
            ArrowImage.transform.parent.localPosition = new Vector3(-636.26f, 352.28f, 0f);
            ArrowImage.transform.parent.gameObject.SetActive(true);
            currentPosition = MapPosition.transform.position;
            ArrowImage.transform.localRotation = Quaternion.Euler(0, 0, 0);

        }
        if (gelenbuton == 3) // Ana Menüden Statlara
        {
            ArrowImage.transform.parent.localPosition = new Vector3(636.26f, 352.28f, 0f);
            ArrowImage.transform.parent.gameObject.SetActive(true);
            currentPosition = StatPosition.transform.position;
            ArrowImage.transform.localRotation = Quaternion.Euler(0, 0, 180f);
        }
        if (gelenbuton == 4)
        {
            MarketPanel.SetActive(false);
        }
        if (gelenbuton == 5)
        {
            ArrowImage.transform.parent.gameObject.SetActive(false);
            currentPosition = MainPosition.transform.position;
        }
       
    }

}
