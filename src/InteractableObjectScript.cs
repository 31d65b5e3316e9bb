using UnityEngine;

/// <summary>
/// An object the player can use in range: the piano, the guitar or a work table. A table's work
/// runs while the button is held and fills its loading bar; when the bar is full the work is done.
/// </summary>
public class InteractableObjectScript : MonoBehaviour
{
	public enum ActionType
	{
		Piano,
		Guitar,
		WorkingOnTable
	};

	public ActionType	A_Type;
	public GameObject	loadingBar;
	public float		workTime	= 3f;
	public float		loaded;
	public CustomEvents	workDoneEvent;

	bool				isWorking;

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject == GameManager.GM.player)
		{
			GameManager.GM.InteractableObjectsInRange.Add (this);
			GameManager.GM.SetCurrentInteractableObject ();
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject == GameManager.GM.player)
		{
			GameManager.GM.InteractableObjectsInRange.Remove (this);
			GameManager.GM.SetCurrentInteractableObject ();
		}
	}

	public void ObjectInteraction ()
	{
		if (A_Type == ActionType.Piano)
		{
			GameManager.GM.StartCoroutine (GameManager.GM.gotoPiano ());
		}
		if (A_Type == ActionType.Guitar)
		{
			GameManager.GM.StartCoroutine (GameManager.GM.gotoGuitar ());
		}
	}

	public void WorkingOnTable_LB_Start (bool isLoading)
	{
		isWorking = isLoading;
		loadingBar.SetActive (isLoading);
	}

	void Update ()
	{
		if (isWorking)
		{
			loaded += Time.deltaTime / workTime;
			if (loaded >= 1)
			{
				loaded = 0;
				WorkingOnTable_LB_Start (false);
				workDoneEvent.Invoke ();
			}
		}
	}
}
