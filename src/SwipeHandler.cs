/*
 * Pans a big-map camera by mouse drag, and zooms two map cameras together through buttons. The pan
 * speed scales with the zoom. A mouse press records where the drag starts. While
 * GamePlayScript.dragBegin is true, the summed mouse deltas offset the camera on X and Z from that
 * start.
 */
using UnityEngine;
using UnityEngine.UI;
public class SwipeHandler : MonoBehaviour
{

    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    public GameObject ObjToDrag;

    public Button ZoominBtn;
    public Button zoomOutBtn;

    public Camera bigMapView;
    public Camera bigMap2View;

     Vector3 dragStart;
    private Vector3 currentStartPosition;


   private  Vector3 dragOffset;
    public float SwipeSpeed = -0.7f;


    void Start()
    {
        // The start speed is 2% of the orthographic size, and the zoom buttons switch it to 3%.
        // For example, a size of 250 gives 5 at start, and after one zoom out to 300 it becomes 9.
        SwipeSpeed = bigMapView.orthographicSize * 0.02f;
    }

    void Update()
    {
        Swipe();       
    }


    public void ButtonClick(GameObject _obj)
    {
        if (_obj.name == "ZoomIn")
        {
            // Zoom in takes steps of 50 only while the size is above 50. From 100 it reaches 50
            // and stops there, and the second camera follows without its own bounds check.
            if (bigMapView.orthographicSize > 50)
            {
                bigMapView.orthographicSize -= 50;
                bigMap2View.orthographicSize -= 50;
            }

            // The speed is recomputed even when the size did not change.
            SwipeSpeed = bigMapView.orthographicSize * 0.03f;


        }


        if (_obj.name == "ZoomOut")
        {
            // Zoom out stops at 500, so 450 goes to 500 and a further click changes nothing.
            if (bigMapView.orthographicSize < 500)
            {
                bigMapView.orthographicSize += 50;
                bigMap2View.orthographicSize += 50;
            }

            SwipeSpeed = bigMapView.orthographicSize * 0.03f;
        }
    }

    public void Swipe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            currentStartPosition = bigMapView.transform.position;
            dragStart = bigMapView.transform.position;
            // Clearing the offset makes each drag start fresh from where the camera is now.
            dragOffset = Vector3.zero;
        }

        // if mouse button (left) is hold
        if (GamePlayScript.dragBegin)
        {
            // update new drag position with offset
            dragOffset =dragOffset+ new Vector3(-Input.GetAxis("Mouse X"), 0, -Input.GetAxis("Mouse Y")) * SwipeSpeed;
            Vector3 curPosition = dragStart+dragOffset;

            // move towards new postion
            bigMapView.transform.position = curPosition;
        }
    }
}
