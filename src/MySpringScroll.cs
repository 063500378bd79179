/*
 * Snaps a ScrollRect to the grid cell nearest its normalized position and enlarges cells by their
 * distance from that position. Left and Right step the selection by one and set isButtonClick,
 * which stops Update from reading the index from the scroll position until OnValueChanged clears
 * it. The callback registered with SetCursorEvent runs whenever the selected index changes. Start
 * must run before Update, because it captures each child's starting scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySpringScroll : MonoBehaviour
{
    [SerializeField]
    private GridLayoutGroup slotGrid;

    [SerializeField]
    private ScrollRect scroll;
    
    [SerializeField]
    private float maxSize = 2f;
    [SerializeField]
    private float power = 10f;

    private int currentIndex;

    private bool isClick;
    private bool isButtonClick;

    private bool isHorizontal = true;

    private RectTransform rootRectTrans;
    private int oldIndex = -1;

    private System.Action currentCursorEvent;

    private Vector3[] startScales;
    void Start()
    {
        rootRectTrans = transform.root.GetComponent<RectTransform>();
        RectOffset rectOffset = slotGrid.padding;
        // Padding of half the root size minus half a cell lets the first and last cells reach the
        // centre. For example, a root width of 1080 and a cell width of 200 give 440.
        rectOffset.left = (int)(rootRectTrans.sizeDelta.x * 0.5f - slotGrid.cellSize.x * 0.5f);
        rectOffset.right = (int)(rootRectTrans.sizeDelta.x * 0.5f - slotGrid.cellSize.x * 0.5f);
        rectOffset.top = (int)(rootRectTrans.sizeDelta.y * 0.5f - slotGrid.cellSize.y * 0.5f);
        rectOffset.bottom = (int)(rootRectTrans.sizeDelta.y * 0.5f - slotGrid.cellSize.y * 0.5f);
        slotGrid.padding = rectOffset;

        // startScales holds one entry for each child present at Start, and Update indexes it by
        // the current child count.
        startScales = new Vector3[slotGrid.transform.childCount];
        for (int i = 0; i < slotGrid.transform.childCount; i++)
        {
            startScales[i] = slotGrid.transform.GetChild(i).localScale;
        }

        scroll.horizontalNormalizedPosition = 0f;
        scroll.verticalNormalizedPosition = 1f;

        isHorizontal = scroll.horizontal;
    }

    // Update is called once per frame
    void Update()
    {
        if (slotGrid.transform.childCount <= 0)
        {
            return;
        }


        // While the mouse is held, snapping is skipped so that it does not fight a drag.
        if (Input.GetMouseButton(0))
        {
            isClick = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isClick = false;
        }

        if (isButtonClick)
        {
            isClick = false;
        }

        // Each cell owns a band of width 1/(n-1) centred on i/(n-1), so counting starts half a
        // band below zero. With 5 cells, cell 0 covers -0.125 to 0.125 and cell 1 covers 0.125 to
        // 0.375.
        float addOffset = -(1f / (slotGrid.transform.childCount - 1)) * 0.5f;

        // Vertical positions are inverted so index 0 is the top cell, as in the scaling below.
        float currentPos = isHorizontal ? scroll.horizontalNormalizedPosition : 1f - scroll.verticalNormalizedPosition;

        if (!isButtonClick)
        {
            for (int i = 0; i < slotGrid.transform.childCount; i++)
            {
                // On a shared boundary the later cell wins, because the loop keeps overwriting
                // currentIndex.
                if (addOffset <= currentPos && currentPos <= addOffset + 1f / (slotGrid.transform.childCount - 1))
                {
                    currentIndex = i;
                }

                addOffset += 1f / (slotGrid.transform.childCount - 1);
            }
        }

        if (!isClick)
        {
            // A fast fling is left to slow down before snapping takes over.
            if (Mathf.Abs(scroll.velocity.magnitude) <= 1000f)
            {
                if (isHorizontal)
                {
                    // Each frame closes a fraction deltaTime*power of the gap. With power 10 at 60
                    // fps, that is about a sixth of the remaining distance.
                    scroll.horizontalNormalizedPosition = Mathf.Lerp(currentPos, (float)currentIndex / (slotGrid.transform.childCount - 1), Time.deltaTime * power);
                }
                else
                {
                    // The inverted position is turned back into Unity's vertical value, where 1 is
                    // the top.
                    scroll.verticalNormalizedPosition = 1f - Mathf.Lerp(currentPos, (float)currentIndex / (slotGrid.transform.childCount - 1), Time.deltaTime * power);
                }
            }
        }

        for (int i = 0; i < slotGrid.transform.childCount; i++)
        {
            float value = 0f;
            if (isHorizontal)
            {
                value = Mathf.Abs((float)i / (slotGrid.transform.childCount - 1) - scroll.horizontalNormalizedPosition);
            }
            else
            {
                value = Mathf.Abs((float)i / (slotGrid.transform.childCount - 1) - (1f - scroll.verticalNormalizedPosition));
            }

            float cellSpacing = 1f / (slotGrid.transform.childCount - 1);
            // Lerp clamps t, so a cell exactly at the position gets maxSize and a cell one spacing
            // away or farther gets 1. Half a spacing away gives 1.5 when maxSize is 2.
            float sizeRatio = Mathf.Lerp(maxSize, 1f, value / cellSpacing);

            // With a single child both the distance and the ratio are 0/0, which gives NaN, so the
            // scale is left unchanged.
            if (!float.IsNaN(startScales[i].x * sizeRatio))
            {
                slotGrid.transform.GetChild(i).localScale = startScales[i] * sizeRatio;
            }
        }

        // oldIndex starts at -1, so the callback also fires on the first frame.
        if(oldIndex != currentIndex)
        {
            oldIndex = currentIndex;

            if(currentCursorEvent != null)
            {
                currentCursorEvent();
            }
        }
    }

    /// <summary>
    /// Clearing isButtonClick returns index selection to the scroll position and the mouse state.
    /// </summary>
    public void OnValueChanged()
    {
        isButtonClick = false;
    }

    public void SetCursorEvent(System.Action _currentCursorEvent)
    {
        currentCursorEvent = _currentCursorEvent;
    }

    /// <summary>
    /// The clamp keeps the index within the children. Update then eases the scroll toward it.
    /// </summary>
    public void Left()
    {
        currentIndex--;

        currentIndex = Mathf.Clamp(currentIndex, 0, slotGrid.transform.childCount - 1);

        isClick = false;
        isButtonClick = true;
    }

    public void Right()
    {
        currentIndex++;

        currentIndex = Mathf.Clamp(currentIndex, 0, slotGrid.transform.childCount - 1);

        isClick = false;
        isButtonClick = true;
    }

}
