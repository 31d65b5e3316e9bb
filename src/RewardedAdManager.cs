using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector.CharacterController;

/// <summary>
/// Shows a rewarded video and records which reward it grants. GiveReward pays only money, 50 cash,
/// once the video is reported watched.
/// </summary>
public class RewardedAdManager : MonoBehaviour
{
    public enum RewardType
    {
        none,
        isMoney,
        isItem,
        IsLevelUnlocked
    };
    public RewardType rewardType;

    public static bool isAdAvailable;

    GameManager gm;

    private void Start()
    {
        gm = GameManager.GM;
    }

    public void ShowRewardedAd (int type)
	{
			rewardType = (RewardType)type;
			ConsoliAds.Instance.ShowRewardedVideo (() => { isAdAvailable = true; StartCoroutine (GiveReward ()); });
	}

	public IEnumerator GiveReward ()
	{
		// Both flags are cleared after paying, so one ad grants one reward.
		yield return new WaitForSeconds (1f);

		if (isAdAvailable && rewardType == RewardType.isMoney)
		{
			gm.AddCash (50f);
			rewardType = RewardType.none;

			isAdAvailable = false;
		}
	}
}
