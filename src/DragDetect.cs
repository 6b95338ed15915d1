/*
 * Turns a downward swipe into a flag on the Player. When a drag moves at least 100 pixels below
 * its reference point, SwipeDown is set once for that drag and cleared when the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragDetect : EventTrigger
{
    public Vector3 InitialPosition, FinalPosition;
    public GameObject Ground;
    private bool CanDrag;
    private float TimeDrag;
    public Player P;
    void Start()
    {
        CanDrag = true;
        Ground = GameObject.Find("FalsePlatform");
        P = GameObject.Find("Player").GetComponentInChildren<Player>();
    }
    void Update()
    {
        // TimeDrag is nonzero only while timing. After a second without a swipe the reference
        // point moves to the latest drag position, so slow movement does not add up to a swipe.
        if (TimeDrag != 0)
        {
            TimeDrag += Time.deltaTime;
            if (TimeDrag >= 1)
            {
                InitialPosition = FinalPosition;
                TimeDrag = 0;
            }
        }
    }

    public override void OnBeginDrag(PointerEventData data)
    {
        TimeDrag = 0.0001f;
        InitialPosition = data.position;
        Debug.Log("OnBeginDrag called.");
    }


    public override void OnDrag(PointerEventData data)
    {
        Debug.Log("OnDrag called.");
        FinalPosition = data.position;
        if (FinalPosition.y <= InitialPosition.y - 100 && CanDrag)
        {
            CanDrag = false;
            P.SwipeDown = true;
            InitialPosition = FinalPosition;
            TimeDrag = 0;
            print("DragValues " + InitialPosition + " " + FinalPosition);
        }
    }

    public override void OnEndDrag(PointerEventData data)
    {
        CanDrag = true;
        InitialPosition = FinalPosition;
        TimeDrag = 0;
        P.SwipeDown = false;
        Debug.Log("OnEndDrag called.");
    }
}
