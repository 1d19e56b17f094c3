/*
 * Turns mouse and touch input into attacks. While the left button is held, it lays a trail of Line
 * objects spaced a fixed distance apart along the cursor path. On release, a trail of two or more
 * points spawns the slash prefab at every point, and a single point spawns the zyuu prefab at the
 * cursor. Touch input is tracked separately: the first and last touch positions are compared on
 * release to tell a tap from a swipe, a tap also spawns the zyuu prefab, and the text shows the
 * measured length.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class InputManager : MonoBehaviour {

    bool isTouch;

    Vector2 touchPosition;
    Vector2 oldPosition;

    int touchCount=0;

    /// <summary>
    /// Cap on trail points; once the list holds 100, holding the button adds nothing more.
    /// </summary>
    const int ZangekiCount = 100;//弾いた弾きの数

    /// <summary>
    /// Threshold in screen pixels between a tap and a swipe.
    /// </summary>
    float touchLength = 10.0f;

    /// <summary>
    /// Spacing in world units between consecutive trail points.
    /// </summary>
    const float c_distanceLinePoint = 0.16f;

    List<Line> touchLine = new List<Line>();
    List<List<Line>> touchTotalLine = new List<List<Line>>();


    /// <summary>
    /// Number of Line entries in use for the current stroke; 0 means the next held frame starts a
    /// new stroke.
    /// </summary>
    int touchListActiveCount;

    [SerializeField]
    Line linePrefab;

    [SerializeField]
    Text text;

    [SerializeField]
    GameObject zyuuPrefab;

    [SerializeField]
    GameObject zangekiPrefab;

    bool mouseFlag;
    // Use this for initialization
	void Start () {
        touchLine.Clear();
        isTouch = false;
        touchCount = 0;
        mouseFlag = false;
	}
	
	// Update is called once per frame
	void Update () {

        
        
       #region マウス操作
        if (Input.GetMouseButton(0)&& ZangekiCount> touchLine.Count) {

            Vector3 clickPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // First frame of a stroke: place an invisible anchor at the cursor, which later points
            // are measured from.
            if (touchListActiveCount == 0)
            {
                if (touchLine.Count > 0)
                {
                    touchLine[0].gameObject.SetActive(true);
                }
                else
                {
                    touchLine.Add(Instantiate(linePrefab));
                }
                touchLine[0].GetComponent<SpriteRenderer>().color = Color.clear;
                touchListActiveCount = touchLine.Count;
                touchLine[0].transform.localPosition = touchLine[0].originPosition = new Vector3(clickPoint.x,clickPoint.y, 0);

            }
            else {

                // Up to four points per frame, so a fast cursor jump is filled with evenly spaced
                // points; the loop stops once the cursor is within 0.16 of the last point.
                for (int i = 0,maxCount=4; i < maxCount; i++)
                {
                    var distance = (Vector2)(clickPoint - touchLine[touchListActiveCount - 1].originPosition);
                    var length = Vector2.Distance(Vector2.zero, distance);

                    if (length > c_distanceLinePoint)
                    {

                        if (touchLine.Count > touchListActiveCount)
                        {
                            touchLine[touchListActiveCount].gameObject.SetActive(true);
                            touchListActiveCount = touchLine.Count;
                        }
                        else
                        {
                            touchLine.Add(Instantiate(linePrefab));
                            touchListActiveCount = touchLine.Count;
                        }

                        // Each new point goes exactly 0.16 toward the cursor from the previous
                        // point, not to the cursor, e.g. with the cursor 0.5 to the right, points
                        // land at 0.16, 0.32 and 0.48, then 0.02 remains and the loop breaks.
                        distance.Normalize();
                        distance *= c_distanceLinePoint;
                        touchLine[touchListActiveCount - 1].transform.localPosition = 
                            touchLine[touchListActiveCount - 1].originPosition = touchLine[touchListActiveCount - 2].originPosition + new Vector3(distance.x, distance.y);
                        Quaternion ro = new Quaternion();
                        var v1 = touchLine[touchListActiveCount - 2].originPosition;
                        // Turns the segment about z to face along the step from the previous
                        // point, using atan2 of that step in degrees.
                        ro.eulerAngles = new Vector3(0, 0, Mathf.Atan2((
                        touchLine[touchListActiveCount - 1].originPosition.y - v1.y),
                        (touchLine[touchListActiveCount - 1].originPosition.x - v1.x)) * Mathf.Rad2Deg
                        );

                        touchLine[touchListActiveCount - 1].transform.rotation = ro;
                        Debug.Log("rota" + ro);

                    } else
                    {
                        break;
                    }
                }
            }
        }

        // Runs on the first frame with the button up while a stroke exists; clearing the list
        // afterwards keeps it from running again.
        if (!Input.GetMouseButton(0)&&touchLine.Count>0 )
        {
            // Two or more points count as a slash; every point, the anchor included, spawns the
            // slash prefab and is then hidden.
            if (touchLine.Count >1)
            {

                for (int i = 0; i < touchLine.Count; i++)
                {
                    
                    touchLine[i].Zangeki(zangekiPrefab);
                    touchLine[i].gameObject.SetActive(false);
                    touchListActiveCount = 0;
                }
            }
            else
            {
                // A press that never moved far enough to add a second point counts as a click.
                Vector3 clickPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                GameObject zyu = Instantiate(zyuuPrefab);
                zyu.transform.localPosition = new Vector3(clickPoint.x,
                clickPoint.y, 0);
            }


           touchLine.Clear();
           touchListActiveCount = 0;
            
            Debug.Log("リセットしました");

        }
        #endregion
    

        if (Input.touchCount > 0)
        {
            // Only the first frame of a touch sets the start position, while oldPosition follows
            // the touch each frame and so holds the last position on release.
            if (isTouch == false)
            {
                touchPosition = Input.touches[0].position;
            }
            oldPosition = Input.touches[0].position;
            isTouch = true;
        }

        if (isTouch == true && Input.touchCount == 0)
        {
            isTouch = false;

            Vector2 v = oldPosition - touchPosition;

            float length = Mathf.Sqrt((v.x * v.x) + (v.y * v.y));
            string TouchKind = "タップです";

            // e.g. a drag of (6,8) pixels gives a length of 10, which is not above 10, so it
            // counts as a tap.
            if (touchLength < length)
            {//スワイプだったら
                TouchKind = "スワイプです";
            }
            else
            {
                // The spawn point comes from Input.mousePosition, not from the stored touch
                // positions.
                Vector3 clickPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                GameObject zyu = Instantiate(zyuuPrefab);
                zyu.transform.localPosition = new Vector3(clickPoint.x,
                clickPoint.y, 0);
            }

            text.text = "" + length + "=nagasa" +
                "  touchLength=" +


                  touchLength + TouchKind;
           
        }


	}
}
