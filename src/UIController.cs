using UnityEngine;

/// <summary>
/// The level's HUD: texts, timer, fade panel, controls, zoom buttons and the end panels.
/// </summary>
public class UIController : MonoBehaviour
{
	public GameObject	cash_text_UI;
	public GameObject	lockPick_Count_UI;
	public GameObject	people_text_UI;
	public GameObject	timer;
	public GameObject	FadePanel;
	public GameObject	controls;
	public GameObject	SummaryPoint;
	public GameObject	zoomIn;
	public GameObject	zoomOut;
	public GameObject	levelCompletePanel;
	public GameObject	levelFailedPanel;

	public void LevelComplete ()
	{
		levelCompletePanel.SetActive (true);
	}

	public void LevelFailed ()
	{
		levelFailedPanel.SetActive (true);
	}
}
