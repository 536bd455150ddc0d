/*
 * Holds a coin's value and chair; a click forwards the coin's object to
 * UIButtonsTap.CoinsClickFunction.
 */
using UnityEngine;

public class CoinInfo : MonoBehaviour
{
	public int CoinsEarnValue;
	public int ChairNo;

	void OnMouseDown ()
	{
		FindObjectOfType<UIButtonsTap> ().CoinsClickFunction (gameObject);
	}
}
