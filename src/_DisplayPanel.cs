using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spawns the panel prefab under CanvasUI on Start; Update does nothing yet.
/// </summary>
public class _DisplayPanel : MonoBehaviour
{
    public Transform PanelPreFab;
    private Transform Panel;
    Transform canvas;

    void Start()
    {
        canvas = GameObject.Find("CanvasUI").transform;
        Panel = Instantiate(PanelPreFab);
        Panel.transform.SetParent(canvas);
    }

    void Update()
    {
        
    }
}
