using UnityEngine;

public class GunHanddle : MonoBehaviour {

	public Camera gunCamera;

	/// <summary>
	/// Narrows the gun camera's field of view by amount degrees; a negative amount widens it.
	/// </summary>
	public void ZoomAdjust (int amount) {
		gunCamera.fieldOfView -= amount;
	}
}
