using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scrollbar1 : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public ScrollRect scrollRect;                   //reference to scrollrect
    public Image[] scrollingElementsInScrollView;

    [HideInInspector]
    public bool canScroll;
    [HideInInspector]
    public int totalScrollingElement;               //total number of scrolling buttons
    [HideInInspector]
    public int currentScrollingElement;

    private float ratioOfChange = 0.2f;
    private float currentSnakeToStop;
    bool snapPending;
    bool isDragging;
    private void Start()
    {
        // The index of the last item, one less than the image count. One item step in normalized
        // position is 1/total, so 5 images give total 4 and item 2 sits at 0.5.
        totalScrollingElement =  scrollingElementsInScrollView.Length-1;
        canScroll = true;
    }
    public void OnEnable()
    {
        // Enabling the picker always resets it to the first item. OnEnable runs before Start, so
        // totalScrollingElement has not been set yet on the first enable.
        currentScrollingElement = 0;
        OnChangeSnakeClicked(currentScrollingElement);
    }
    public void OnBeginDrag(PointerEventData data)
    {
        isDragging = true;
    }
    public void OnEndDrag(PointerEventData data)
    {
        isDragging = false;
    }
    public void OnDrag(PointerEventData data)              /* not used in this script */
    {
    }

    private void Update()
    {
        // The snap target is recomputed every frame while the flick is faster than 50 units per
        // second.
        if (Mathf.Abs(scrollRect.velocity.x) > 50f)
        {
            if (Mathf.Abs(scrollRect.velocity.x) != 0)
            {
                // The position in item units, truncated. With total 4 and position 0.72 this gives
                // 2.
                currentSnakeToStop = (int)(totalScrollingElement * scrollRect.horizontalNormalizedPosition);
                if (scrollRect.velocity.x > 0)
                {
                    // For positive velocity, move up to the next item only once within
                    // ratioOfChange of it. With 2.88 against 2.8 the target becomes 3.
                    if (totalScrollingElement * scrollRect.horizontalNormalizedPosition > currentSnakeToStop + 1 - ratioOfChange)
                    {
                        currentSnakeToStop = (int)(totalScrollingElement * scrollRect.horizontalNormalizedPosition) + 1;
                    }
                    else
                    {
                        currentSnakeToStop = (int)(totalScrollingElement * scrollRect.horizontalNormalizedPosition);
                    }
                }
                else
                {
                    // For negative velocity, move up once more than ratioOfChange past the
                    // truncated item. With 2.3 against 2.2 the target becomes 3.
                    if (totalScrollingElement * scrollRect.horizontalNormalizedPosition > currentSnakeToStop + ratioOfChange)
                    {
                        currentSnakeToStop = (int)(totalScrollingElement * scrollRect.horizontalNormalizedPosition) + 1;
                    }
                    else
                    {
                        currentSnakeToStop = (int)(totalScrollingElement * scrollRect.horizontalNormalizedPosition);
                    }
                }
                // Overscroll past the left edge gives a negative position, so the target is held
                // at the first item.
                if (currentSnakeToStop < 0)
                {
                    currentSnakeToStop = 0;
                }
                snapPending = true;
            }
        }
        // No snap starts while the finger is still down.
        if (isDragging)
            return;
        // Once the flick slows down, start exactly one snap. Clearing snapPending stops a second
        // coroutine, and zeroing x velocity keeps inertia from fighting the slide.
        if (Mathf.Abs(scrollRect.velocity.x) <= 50f && snapPending == true)
        {
            StartCoroutine(SmoothScrollTo(scrollRect.horizontalNormalizedPosition, currentSnakeToStop / totalScrollingElement, 0.1f, (int)currentSnakeToStop));

            scrollRect.velocity = new Vector2(0, scrollRect.velocity.y);
            snapPending = false;
        }
        // Stop inertia once the content has passed the target item.
        if (totalScrollingElement * (scrollRect.horizontalNormalizedPosition) > currentSnakeToStop)
        {
            scrollRect.velocity = new Vector2(0, scrollRect.velocity.y);
        }
    }
    public void OnNext()
    {
        // SmoothScrollTo clears canScroll, so taps during a slide are ignored.
        if (!canScroll)
            return;
        // Guards the 1/total step against a picker with one or no items.
        if (totalScrollingElement <= 0)
            return;

        float destination = scrollRect.horizontalNormalizedPosition + ((float)1 / totalScrollingElement);   //We have to scroll towards next only so making destination by normalized position + 1/total nunmber of scrolling element(total no of buttons)
        StartCoroutine(SmoothScrollTo(scrollRect.horizontalNormalizedPosition, destination, 0.2f, (currentScrollingElement + 1)));
    }

    public void OnPrevious()
    {

        if (!canScroll)
            return;
        if (totalScrollingElement <= 0)
            return;

        float destination = scrollRect.horizontalNormalizedPosition - ((float)1 / totalScrollingElement);   //We have to scroll towards previous only so making destination by normalized position - 1/total nunmber of scrolling element(total no of buttons)
        StartCoroutine(SmoothScrollTo(scrollRect.horizontalNormalizedPosition, destination, 0.2f, (currentScrollingElement - 1)));
    }

    // The picker's current item becomes the item passed.
    public void OnChangeSnakeClicked(int passedElement)
    {
        currentScrollingElement = passedElement;
    }

    /// <summary>
    /// Lerps over duration seconds, then sets toVal exactly so frame timing leaves no remainder.
    /// </summary>
    IEnumerator SmoothScrollTo(float fromVal, float toVal, float duration, int currentScrollElement)
    {
        //Block Inputs until Scrolling is happening
        canScroll = false;
        float elapsed = 0.0f;
        while (elapsed < duration)
        {
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(fromVal, toVal, elapsed / duration);
            elapsed += Time.deltaTime;
            yield return null;
        }

        //Finally set the value
        scrollRect.horizontalNormalizedPosition = toVal;

        //Unblock inputs after Scrolling is done.
        canScroll = true;
        OnChangeSnakeClicked(currentScrollElement);
        yield return null;
    }

    /// <summary>
    /// Moving the previous item to the front shifts the content one step, so it slides from 1/total
    /// back to 0.
    /// </summary>
    IEnumerator SmoothScrollToPrevForLooping(float fromVal, float toVal, float duration)
    {
        if (currentScrollingElement > 0)
        {
            currentScrollingElement--;
        }
        else
        {
            currentScrollingElement = totalScrollingElement;
        }
        OnChangeSnakeClicked(currentScrollingElement);
        scrollingElementsInScrollView[currentScrollingElement].transform.SetAsFirstSibling();

        fromVal = ((float)1 / totalScrollingElement);
        toVal = 0;
        //Block Inputs until Scrolling is happening
        canScroll = false;
        float elapsed = 0.0f;

        while (elapsed <= 1.0f)
        {
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(fromVal, toVal, elapsed);
            //Update the timer
            elapsed += Time.deltaTime / duration;
            yield return null;
        }

        //Finally set the value
        scrollRect.horizontalNormalizedPosition = toVal;

        //Unblock inputs after Scrolling is done.
        canScroll = true;
        yield return null;
    }

    IEnumerator SmoothScrollToNextForLooping(float fromVal, float toVal, float duration)
    {
        fromVal = 0;
        toVal = ((float)1 / totalScrollingElement);
        //Block Inputs until Scrolling is happening
        canScroll = false;
        float elapsed = 0.0f;
        while (elapsed <= 1f)
        {
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(fromVal, toVal, elapsed);
            //Update the timer
            elapsed += Time.deltaTime / duration;
            yield return null;
        }
        //Finally set the value
        scrollRect.horizontalNormalizedPosition = 0.0f;
        // After sliding one step, jump back to 0 and move the passed item to the end.
        scrollingElementsInScrollView[currentScrollingElement].transform.SetAsLastSibling();

        if (currentScrollingElement < totalScrollingElement)
        {
            currentScrollingElement++;
        }
        else
        {
            currentScrollingElement = 0;
        }
        OnChangeSnakeClicked(currentScrollingElement);
        //Unblock inputs after Scrolling is done.
        canScroll = true;
        yield return null;
    }
}
