using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A conversation area: entering it shows its conversation, line by line.
/// </summary>
public class TriggerActionScript_Old : MonoBehaviour
{
	public GameObject	conversationPanel;
	public Text			pointText;
	public string[]		lines;
	public int			currentLine;

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject == GameManager.GM.player)
		{
			GameManager.GM.currentAreaOfBreak = this;
			currentLine = 0;
			pointText.text = lines [currentLine];
			conversationPanel.SetActive (true);
		}
	}

	/// <summary>
	/// Shows the next line; the last one stays.
	/// </summary>
	public void UpdatePointText ()
	{
		currentLine = System.Math.Min (currentLine + 1, lines.Length - 1);
		pointText.text = lines [currentLine];
	}

	public void ConversationCompleted_OK ()
	{
		conversationPanel.SetActive (false);
	}
}
