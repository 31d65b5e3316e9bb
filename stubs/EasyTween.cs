// Stand-in for the EasyTween UI asset: nothing is tweened; each call shows or hides its object at once.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
	public void OpenCloseObjectAnimation () => gameObject.SetActive (!gameObject.activeSelf);
}
