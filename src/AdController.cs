/*
 * Keeps a banner flag, true at first, which HideBannerAd clears; ChangeState only logs the state.
 */
using UnityEngine;

public class AdController : MonoBehaviour
{
	public bool bannerShown = true;

	public void HideBannerAd()
	{
		bannerShown = false;
		Debug.Log("Banner hidden");
	}

	public void ChangeState()
	{
		Debug.Log("Ads state: " + AdConstants.currentState);
	}
}
