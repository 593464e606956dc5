/*
 * Keeps a private camera reference; its Start and LateUpdate callbacks run no code.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
	private Camera cam;
	private void Start()
	{
	}
	private void LateUpdate()
	{
	}
}
