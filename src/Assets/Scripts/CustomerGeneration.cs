/*
 * Seats customers on free chairs, one at a time, after CustomerComesStart is called. Arrivals are
 * spaced by TimeBetweenCustomers, and play is paused while LevelManagerScript.PauseGamePlay is
 * set. Each customer is a CustomerPrefab placed under its chair, with a random recipe from the
 * level's recipe list, that recipe's sprite on its first child, and the chair's tile as its
 * target. A chair stays taken until FreeCoverSpace is called for its number.
 */
using UnityEngine;
using System.Collections;

public class CustomerGeneration : MonoBehaviour
{
	public GameObject CustomerPrefab;
	public GameObject CoinPrefab;
	public GameObject[] Chairs;
	public GameObject[] ChairTiles;
	public float TimeBetweenCustomers = 4f;

	static System.Random random = new System.Random ();
	LevelManagerScript _levelManage;
	bool[] chairTaken;
	bool customersComing;
	int customersBrought;
	float timeSinceLastCustomer;

	void Start ()
	{
		_levelManage = FindObjectOfType<LevelManagerScript> ();
		chairTaken = new bool[Chairs.Length];
	}

	public void CustomerComesStart ()
	{
		customersComing = true;
		// Starting the timer at the full interval lets the first customer arrive on the first
		// unpaused frame.
		timeSinceLastCustomer = TimeBetweenCustomers;
	}

	void Update ()
	{
		if (!customersComing || LevelManagerScript.PauseGamePlay) {
			return;
		}
		// Levels count from one, so level 3 reads TargetCustomerInLevel[2]. From level 15 on there
		// is no cap, and arrivals never stop on their own.
		if (LevelManagerScript.CurrentLevel < 15 && customersBrought >= _levelManage.TargetCustomerInLevel [LevelManagerScript.CurrentLevel - 1]) {
			customersComing = false;
			return;
		}
		timeSinceLastCustomer += Time.deltaTime;
		if (timeSinceLastCustomer < TimeBetweenCustomers) {
			return;
		}
		// The timer is reset only when a free chair is found. While every chair is taken it keeps
		// growing, so a freed chair is filled on the next frame.
		for (int i = 0; i < Chairs.Length; i++) {
			if (!chairTaken [i]) {
				CustomerComes (i);
				timeSinceLastCustomer = 0;
				return;
			}
		}
	}

	void CustomerComes (int chairNo)
	{
		chairTaken [chairNo] = true;
		customersBrought++;
		int recipe = _levelManage.LevelrecipesArray [random.Next (_levelManage.LevelrecipesArray.Length)];
		GameObject customer = Instantiate (CustomerPrefab, Chairs [chairNo].transform);
		customer.transform.localPosition = Vector3.zero;
		ItemSelect itemSelect = customer.GetComponent<ItemSelect> ();
		itemSelect.CustomerSelect = true;
		itemSelect.CustomerNeedItem = recipe;
		itemSelect.TargetObject = ChairTiles [chairNo];
		customer.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = _levelManage.recipeSpritesShow [recipe - 1];
		customer.GetComponent<CustomerManageScript> ().ChairNo = chairNo;
	}

	public void FreeCoverSpace (int chairNo)
	{
		chairTaken [chairNo] = false;
	}
}
