/*
 * Holds the Monument a sign object was created for, set through SetData.
 */
using UnityEngine;

public class SignScript : MonoBehaviour
{
	public Monument monument;

	public void SetData(Monument monument){
		this.monument = monument;
	}
}
