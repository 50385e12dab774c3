/*
 * Drives the character picker through button presses, flicks and drags and checks where it
 * settles, reading its position and current item together through Picked. The field initializer
 * loads a fresh scene for each test. The asserts put item 0 at 0, item 1 at 0.25, item 2 at 0.5
 * and item 3 at 0.75, and a slide gets 20 frames, a third of a second, to finish.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The character screen's picker, with its 5 items, in the loaded menu scene.
public class PickerTests
{
    readonly Scrollbar1 picker = MenuScene.Load().shop.CharacterSelectScroll.GetComponent<Scrollbar1>();

    (float, int) Picked => (picker.scrollRect.horizontalNormalizedPosition, picker.currentScrollingElement);

    /// <summary>
    /// Sets position and velocity, as a finger would, and then lets frames run.
    /// </summary>
    void Flick(float position, float velocity, int frames)
    {
        picker.scrollRect.horizontalNormalizedPosition = position;
        picker.scrollRect.velocity = new Vector2(velocity, 0);
        MenuTests.Frames(frames);
    }

    [Fact]
    public void NextAndPreviousStepOneItemAndIgnorePressesDuringASlide()
    {
        picker.OnNext();
        MenuTests.Frames(20);
        Assert.Equal((0.25f, 1), Picked);
        picker.OnNext();
        // The second press comes during the slide the first one started, so the pick moves by one
        // item, not two.
        picker.OnNext();
        MenuTests.Frames(20);
        Assert.Equal((0.5f, 2), Picked);
        picker.OnPrevious();
        MenuTests.Frames(20);
        Assert.Equal((0.25f, 1), Picked);

        // With totalScrollingElement at 0, the presses leave the pick on item 1.
        picker.totalScrollingElement = 0;
        picker.OnNext();
        picker.OnPrevious();
        MenuTests.Frames(20);
        Assert.Equal((0.25f, 1), Picked);
    }

    [Fact]
    public void FlickSlidesToTheItemItsDirectionReachesOnceTheFingerLifts()
    {
        foreach ((float from, float velocity, float to, int item) in new[] { (0.72f, 300f, 0.75f, 3), (0.575f, -300f, 0.75f, 3), (-0.4f, -300f, 0f, 0) })
        {
            // One frame with the flick's velocity, then 20 frames at rest from the same spot; for
            // example, 0.72 moving at 300 settles on 0.75, item 3.
            Flick(from, velocity, 1);
            Flick(from, 0, 20);
            Assert.Equal((to, item), Picked);
        }

        Flick(0.61f, 300, 1);
        // The velocity has been zeroed by the end of the first frame.
        Assert.Equal(0f, picker.scrollRect.velocity.x);
        MenuTests.Frames(20);
        Assert.Equal((0.5f, 2), Picked);

        // While the drag is held, the position stays where it was put; the slide comes only after
        // OnEndDrag.
        picker.OnBeginDrag(new PointerEventData());
        Flick(0.72f, 300, 1);
        Flick(0.72f, 0, 20);
        Assert.Equal(0.72f, picker.scrollRect.horizontalNormalizedPosition);
        picker.OnEndDrag(new PointerEventData());
        MenuTests.Frames(20);
        Assert.Equal((0.75f, 3), Picked);
    }
}
