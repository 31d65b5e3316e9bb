using UnityEngine;
using Invector.CharacterController;

/// <summary>
/// The player's controller.
/// </summary>
public class vTopDownController : vThirdPersonMotor
{
	/// <summary>
	/// 0 pauses the game, 1 resumes it.
	/// </summary>
	public void PauseGame (int val)
	{
		Time.timeScale = val;
	}

	public void WalkRun ()
	{
		walkByDefault = !walkByDefault;
	}
}
