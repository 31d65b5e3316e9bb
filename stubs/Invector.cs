// Stand-in for the Invector third-person controller asset: only the members the game's scripts use.
// It moves and animates nothing.
using UnityEngine;
using UnityEngine.UI;

namespace Invector
{
	public class vCharacter : MonoBehaviour
	{
		public float currentHealth;
		public float maxHealth = 100;
	}
}

namespace Invector.CharacterController
{
	public class vThirdPersonMotor : vCharacter
	{
		public float timeScale = 1;
		public bool LockMovement;
		public bool walkByDefault;
	}

	public class v3rdPersonCamera : MonoBehaviour
	{
		[System.Serializable]
		public class CameraState
		{
			public float defaultDistance;
		}

		public CameraState lerpState;
	}

	/// <summary>Shows the health value in the Text beside it.</summary>
	public class vHUDController : MonoBehaviour
	{
		public void GetHealth (float value) => GetComponent<Text> ().text = value.ToString ();
	}
}
