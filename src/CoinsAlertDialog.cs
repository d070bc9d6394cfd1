/*
 * Each dialog copies the static required coin count into its text once, at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsAlertDialog : MonoBehaviour
{
	public static int requiredCoins;

	public Text requiredCoinsText;

	void Start()
	{
		requiredCoinsText.text = requiredCoins.ToString();
	}
}
