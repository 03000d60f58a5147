using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the panel prefab and its spawned instance; Start and Update do nothing yet, so nothing is
/// created.
/// </summary>
public class _DisplayPanel : MonoBehaviour
{
    public Transform PanelPreFab;
    private Transform Panel;
    Transform canvas;

    void Start()
    {
    }

    void Update()
    {
        
    }
}
