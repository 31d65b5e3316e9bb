using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector.CharacterController;

/// <summary>
/// Records which reward the ad grants. GiveReward pays only money, 50 cash, and only once
/// isAdAvailable is set elsewhere.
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
