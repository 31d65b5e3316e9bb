using UnityEngine;

/// <summary>
/// A menu item's animation, played after its delay.
/// </summary>
public class PlayUIAnim : MonoBehaviour
{
	public float delay;

	public void PlayAnim ()
	{
		GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}
}
