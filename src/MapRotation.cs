/*
 * Rotates this object around its y axis while it is dragged, turning 360 degrees per full screen
 * width of horizontal movement and continuing from the angle left at the last release.
 */
using UnityEngine;

public class MapRotation : MonoBehaviour
{
    public Vector3 firstTouchposition;
    public Vector3 finalTouchposition;

    private float firstpos;

    void OnMouseDown()
    {
        firstTouchposition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        
    }
    void OnMouseDrag()
    {
        
        
        // Viewport x runs from 0 to 1, so dragging a quarter of the screen to the right gives 90
        // and turns the object to firstpos minus 90 degrees.
        finalTouchposition = (Camera.main.ScreenToViewportPoint(Input.mousePosition) - firstTouchposition) * 360;



        transform.eulerAngles = new Vector3(transform.eulerAngles.x, -finalTouchposition.x + firstpos, transform.eulerAngles.z);

        


    }

    void OnMouseUp()
    {
        firstpos = transform.eulerAngles.y;
    }








}
