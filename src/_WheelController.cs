/*
 * Animates a steering wheel on CanvasUI while the D or A key is held. Each turn is a two-phase
 * swing: the wheel eases toward -90 degrees (right) or +90 degrees (left), and once it is more
 * than 89 degrees from upright it eases back until it is within 1 degree, which ends the turn. The
 * two turning fields act as 0/1 flags. Starting one turn clears the other, and the same key cannot
 * restart a turn until the current swing finishes.
 */
using UnityEngine;

public class _WheelController : MonoBehaviour
{
    public Transform WheelPreFab;
    Transform Wheel;
    Transform canvas;
    public static float WheelSpeed = 15f;

    float IsWheelTurningRight;
    float IsWheelTurningLeft;
    /// <summary>
    /// 1 means the wheel is at rest and may swing either way; 0 means it has swung past 89 degrees
    /// and is heading back.
    /// </summary>
    public int WheelDirection;

    void Start()
    {
        canvas = GameObject.Find("CanvasUI").transform;
        Wheel = Instantiate(WheelPreFab);
        Wheel.transform.SetParent(canvas);
        WheelDirection = 1;
        Wheel.rotation = Quaternion.Slerp(Wheel.rotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * WheelSpeed);
        // The wheel is placed near the bottom-left, its half width plus 30 in from the canvas's
        // left edge, measured from the canvas centre.
        Wheel.transform.localPosition = new Vector3(-Screen.width / 2 + Wheel.GetComponent<RectTransform>().rect.width / 2 + 30, -Screen.height / 2 + 5, 0);
    }

    void Update()
    {
        // if press D button and wheel doesnt turning then wheel-on ; wheel-off
        // if clicked D and wheel will rotating right then check how he turn and make right direction
        if (Input.GetKey(KeyCode.D) && IsWheelTurningRight == 0)
        {
            IsWheelTurningRight = 1;
            IsWheelTurningLeft = 0;
        }
        if (IsWheelTurningRight == 1)
        {
            if (WheelDirection == 1)
            {
                // Slerp with t = deltaTime * WheelSpeed covers a fixed fraction of the remaining
                // angle each frame. At 60 fps t is 0.25, so 90 degrees shrinks to 0.75^n of itself
                // and passes the 89-degree mark on frame 16.
                Wheel.rotation = Quaternion.Slerp(Wheel.rotation, Quaternion.Euler(0f, 0f, -90f), Time.deltaTime * WheelSpeed);
                // Quaternion.Angle is unsigned, so the same threshold serves both the left and the
                // right swing.
                if (Quaternion.Angle(Wheel.rotation, Quaternion.Euler(0f, 0f, 0f)) > 89)
                {
                    WheelDirection = 0;
                }
            }
            // This is a separate if, not an else, so the frame that crosses 89 degrees already
            // begins easing back.
            if (WheelDirection == 0)
            {
                Wheel.rotation = Quaternion.Slerp(Wheel.rotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * WheelSpeed);
                if (Quaternion.Angle(Wheel.rotation, Quaternion.Euler(0f, 0f, 0f)) < 1)
                {
                    WheelDirection = 1;
                    IsWheelTurningRight = 0;
                }
            }
        }
        // same with turning left
        if (Input.GetKey(KeyCode.A) && IsWheelTurningLeft == 0)
        {
            // If the right swing was already returning (WheelDirection 0), this branch only
            // finishes that return and then ends without swinging left.
            IsWheelTurningLeft = 1;
            IsWheelTurningRight = 0;
        }
        if (IsWheelTurningLeft == 1)
        {
            if (WheelDirection == 1)
            {
                Wheel.rotation = Quaternion.Slerp(Wheel.rotation, Quaternion.Euler(0f, 0f, 90f), Time.deltaTime * WheelSpeed);
                if (Quaternion.Angle(Wheel.rotation, Quaternion.Euler(0f, 0f, 0f)) > 89)
                {
                    WheelDirection = 0;
                }
            }
            if (WheelDirection == 0)
            {
                Wheel.rotation = Quaternion.Slerp(Wheel.rotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * WheelSpeed);
                if (Quaternion.Angle(Wheel.rotation, Quaternion.Euler(0f, 0f, 0f)) < 1)
                {
                    WheelDirection = 1;
                    IsWheelTurningLeft = 0;
                }
            }
        }
    }
}
