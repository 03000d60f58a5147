/*
 * Draws a fuel gauge on CanvasUI and drains it each frame. Start spawns the bar and a bomb icon at
 * the same bottom-right spot. Update lowers CurrentGas by SpeedGas per second and shrinks the
 * bar's vertical scale to the remaining fraction. The bar turns yellow below half and red below a
 * quarter. Once gas reaches zero, RunOutGas becomes 1 and draining stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class _GasBarController : MonoBehaviour
{
    public float CurrentGas = 10f, MaxGas = 10f, SpeedGas = 1f;
    public float RunOutGas = 0f;
    public Transform GasBarPreFab, GasBombPreFab;
    Transform GasBar, GasBomb;
    Transform canvas;

    void Start()
    {
        canvas = GameObject.Find("CanvasUI").transform;
        GasBar = Instantiate(GasBarPreFab);
        GasBar.transform.SetParent(canvas);

        GasBomb = Instantiate(GasBombPreFab);
        GasBomb.transform.SetParent(canvas);
        // Offsets are measured from the canvas centre: half the screen width, minus half the bar
        // width, minus 10 on x; up from the bottom edge by half the bomb height plus 50 on y.
        GasBomb.transform.localPosition = new Vector3(Screen.width / 2 - GasBar.GetComponent<RectTransform>().rect.width / 2 - 10, -Screen.height / 2 + GasBomb.GetComponent<RectTransform>().rect.height / 2 + 50, 0);
        GasBar.transform.localPosition = new Vector3(Screen.width / 2 - GasBar.GetComponent<RectTransform>().rect.width / 2 - 10, -Screen.height / 2 + GasBomb.GetComponent<RectTransform>().rect.height / 2 + 50, 0);

        GasBar.GetComponent<Image>().color = new Color(0f, 1f, 0f);
    }

    void Update()
    {
        if (CurrentGas < MaxGas * 0.5)
        {
            GasBar.GetComponent<Image>().color = new Color(1f, 1f, 0f);
        }

        if (CurrentGas < MaxGas * 0.25)
        {
            // This test comes after the half check, so red overrides yellow. For example, 2 of 10
            // is set yellow, then red, in the same frame.
            GasBar.GetComponent<Image>().color = new Color(1f, 0f, 0f);
        }

        // The scale is the remaining fraction; 5 of 10 halves the bar's height.
        GasBar.GetComponent<RectTransform>().transform.localScale = new Vector3(1, CurrentGas / MaxGas, 1);
        if (RunOutGas == 0f)
        {
            CurrentGas -= (SpeedGas * Time.deltaTime);
        }
        if (CurrentGas <= 0)
        {
            RunOutGas = 1;
        }
    }
}
