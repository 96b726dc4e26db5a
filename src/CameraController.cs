/*
 * Cycles through a list of camera objects, keeping only the current one active.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject[] cameras;
	public int current;

	public void Next()
	{
		cameras[current].SetActive( false );
		// Wraps past the last camera: with three cameras, 2 goes back to 0.
		current = ( current + 1 ) % cameras.Length;
		cameras[current].SetActive( true );
	}
}
