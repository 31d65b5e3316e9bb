/*
 * Gives a menu button a target that asks the application to quit.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
	public void ExitFunc ()
	{
		Application.Quit ();
	}
}
