// Replacement for the FingerGestures add-on (touch gestures), not the add-on itself: a drag
// recognizer that turns a held, moving mouse into drag gestures.
using System;
using UnityEngine;

public class FingerGestures
{
    public enum SwipeDirection
    {
        Right,
        Left,
        Up,
        Down
    }
}

public class DragGesture
{
    /// <summary>
    /// The mouse's move since the last frame, in pixels.
    /// </summary>
    public Vector2 DeltaMove;
}

public class DragRecognizer : MonoBehaviour
{
    public event Action<DragGesture> OnGesture;
    private Vector3 lastPosition;

    /// <summary>
    /// Raises OnGesture in each frame in which the mouse button is held and the mouse moved.
    /// </summary>
    void Update()
    {
        Vector3 move = Input.mousePosition - lastPosition;
        lastPosition = Input.mousePosition;
        if (Input.GetMouseButton(0) && move.sqrMagnitude > 0 && OnGesture != null)
            OnGesture(new DragGesture { DeltaMove = new Vector2(move.x, move.y) });
    }
}
