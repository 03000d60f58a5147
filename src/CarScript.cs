/*
 * Forwards every 2D trigger contact to the static sign event, passing the monument held by the
 * touched object's SignScript.
 */
using UnityEngine;

public class CarScript : MonoBehaviour
{
    public delegate void OnSignCollisionDelegate(Monument sign);
    public static event OnSignCollisionDelegate signCollisionDelegate;

    void OnTriggerEnter2D(Collider2D collider)
    {
        Monument sign = collider.gameObject.GetComponent<SignScript>().monument;
        signCollisionDelegate(sign);
    }
}
