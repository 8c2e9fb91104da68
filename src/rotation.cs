/*
 * Spins this object about the world up axis at speed degrees per second.
 */
using UnityEngine;

public class rotation : MonoBehaviour {

	public float speed;


	void Update () 
	{
		transform.Rotate(Vector3.up * Time.deltaTime * speed, Space.World);
	}
}
