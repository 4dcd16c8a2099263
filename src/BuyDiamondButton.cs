/*
 * Names two currencies, Diamond and Coin, in a nested enum.
 */
using UnityEngine;

public class BuyDiamondButton : MonoBehaviour
{
	public enum CurrencyType
	{
		Diamond,
		Coin,
	}
}
