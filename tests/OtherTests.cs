/*
 * Checks stand-alone components built on bare GameObjects: a scrolling backdrop, a hover tooltip,
 * StopTime, and the fixed and floating joysticks driving the 2D and 3D example players. Stick
 * builds a joystick with a 200×200 background centred at (100,100) plus a handle, then runs a
 * frame before it is used. At wraps a screen position in PointerEventData. Tests call the pointer
 * and mouse handlers directly instead of sending input.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class OtherTests : Play
{
    [Fact]
    public void BackdropScrollsRightAndWrapsAtTheScreenWidth()
    {
        // At 50 per second, 60 frames move x from 10 to 60. Another 90 frames add 75 to reach 135,
        // which wraps past the width of 100 to 35.
        Screen.width = 100;
        var backdrop = new GameObject("Backdrop").AddComponent<ScrollImage>();
        backdrop.scrollSpeed = 50f;
        backdrop.transform.position = new Vector3(10f, 5f, 0f);
        Frames(60);
        Assert.Equal(new Vector3(60f, 5f, 0f), backdrop.transform.position);
        Frames(90);
        Assert.Equal(35f, backdrop.transform.position.x, 2);
    }

    [Fact]
    public void TooltipShowsOnHoverAndHidesOnExit()
    {
        var tooltip = new GameObject("Tooltip").AddComponent<OnMouseOverText>();
        tooltip.boxText = new GameObject("Box");
        // The mouse handlers are called directly to show and hide the box.
        tooltip.OnMouseOver();
        Assert.True(tooltip.boxText.activeSelf);
        tooltip.OnMouseExit();
        Assert.False(tooltip.boxText.activeSelf);
    }

    [Fact]
    public void TimeStopsAndStartsAgain()
    {
        var clock = new GameObject("Clock").AddComponent<StopTime>();
        StopTime.TimeStop();
        Assert.Equal(0f, Time.timeScale);
        clock.TimeStart();
        Assert.Equal(1f, Time.timeScale);
        // After the button handler, the next frame reports a delta time of 0.
        clock.TimeStopButton();
        Frames();
        Assert.Equal(0f, Time.deltaTime);
    }

    static T Stick<T>() where T : Joystick, new()
    {
        var stick = new GameObject("Joystick").AddComponent<T>();
        stick.background = new GameObject("Background").AddComponent<RectTransform>();
        stick.background.position = new Vector3(100f, 100f, 0f);
        stick.background.sizeDelta = new Vector2(200f, 200f);
        stick.handle = new GameObject("Handle").AddComponent<RectTransform>();
        Frames();
        return stick;
    }

    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    [Fact]
    public void FixedJoystickTurnsDragIntoAxesAndMovesThe2DExample()
    {
        var stick = Stick<FixedJoystick>();
        var player = new GameObject("Player").AddComponent<Player2DExample>();
        player.joystick = stick;
        // A press 50 right of centre on a radius of 100 gives horizontal 0.5. Dragging 300 up
        // clamps vertical to 1 and horizontal to 0.
        stick.OnPointerDown(At(150f, 100f));
        Assert.Equal((0.5f, 0f), (stick.Horizontal, stick.Vertical));
        Assert.Equal(new Vector2(50f, 0f), stick.handle.anchoredPosition);
        stick.OnDrag(At(100f, 400f));
        Assert.Equal((0f, 1f), (stick.Horizontal, stick.Vertical));
        // At full input, 30 frames (0.5 s) move the player 4 units, 8 per second, facing up.
        Frames(30);
        Assert.Equal(new Vector3(0f, 4f, 0f), player.transform.position);
        Assert.Equal(Vector3.up, player.transform.up);
        // Dragging left turns the player left; after release the handle recentres and the axes
        // read 0, but the facing stays left.
        stick.OnDrag(At(50f, 100f));
        Frames();
        Assert.Equal(Vector3.left, player.transform.up);
        stick.OnPointerUp(At(50f, 100f));
        Assert.Equal(Vector2.zero, stick.handle.anchoredPosition);
        Frames(30);
        Assert.Equal(Vector3.left, player.transform.up);
        Assert.Equal(0f, stick.Horizontal);
    }

    [Fact]
    public void FloatingJoystickAppearsWherePressedAndMovesThe3DExample()
    {
        // The floating background stays hidden until pressed, then jumps to the press point
        // (300,300).
        var stick = Stick<FloatingJoystick>();
        Assert.False(stick.background.gameObject.activeSelf);
        var player = new GameObject("Player").AddComponent<Player3DExample>();
        player.joystick = stick;
        stick.OnPointerDown(At(300f, 300f));
        Assert.True(stick.background.gameObject.activeSelf);
        Assert.Equal(new Vector3(300f, 300f, 0f), stick.background.position);
        stick.OnDrag(At(300f, 350f));
        Assert.Equal(0.5f, stick.Vertical);
        Assert.Equal(new Vector2(0f, 50f), stick.handle.anchoredPosition);
        // Dragging 50 up gives 0.5, and 60 frames at half input move the player 4 along z.
        Frames(60);
        Assert.Equal(new Vector3(0f, 0f, 4f), player.transform.position);
        Assert.Equal(Vector3.forward, player.transform.rotation * Vector3.forward);
        stick.OnPointerUp(At(300f, 350f));
        Assert.False(stick.background.gameObject.activeSelf);
        Assert.Equal(0f, stick.Vertical);
    }
}
