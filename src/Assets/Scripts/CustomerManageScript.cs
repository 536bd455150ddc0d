/*
 * Times one seated customer while play is not paused. If Patience seconds pass unserved, it adds
 * one to ServeAndFailCustomersCount, calls CheckNoOfCustmers, frees its chair and destroys itself.
 * CoinsAndStarsEarned instead marks the customer served, which stops that timeout. It grades stars
 * by waiting time, then spawns a coin under the chair holding the recipe's coins plus
 * RewardedCoinsGot, and adds the coin to UIButtonsTap.CoinPrefArray.
 */
using UnityEngine;

public class CustomerManageScript : MonoBehaviour
{
    public int ChairNo;
    public float Patience = 60f;

    static int coinsMade;
    float waitingTime;
    bool served;

    void Update()
    {
        if (served || LevelManagerScript.PauseGamePlay)
            return;
        waitingTime += Time.deltaTime;
        if (waitingTime >= Patience)
        {
            served = true;
            LevelManagerScript levelManage = FindObjectOfType<LevelManagerScript>();
            levelManage.ServeAndFailCustomersCount++;
            levelManage.CheckNoOfCustmers();
            FindObjectOfType<CustomerGeneration>().FreeCoverSpace(ChairNo);
            Destroy(gameObject);
        }
    }

    public void CoinsAndStarsEarned(int recipe)
    {
        served = true;
        int stars = 1;
        // With Patience 60, a wait under 20 s gives 3 stars, under 40 s gives 2, and otherwise 1.
        if (waitingTime < Patience / 3f)
            stars = 3;
        else if (waitingTime < Patience * 2f / 3f)
            stars = 2;

        LevelManagerScript levelManage = FindObjectOfType<LevelManagerScript>();
        levelManage.TotalStarsGotInLevel += stars;
        int coins = levelManage.coinsGotWithRecipeNo[recipe - 1] + levelManage.RewardedCoinsGot(recipe, stars);

        GameObject coin = Instantiate(FindObjectOfType<CustomerGeneration>().CoinPrefab, transform.parent);
        coin.transform.localPosition = Vector3.zero;
        coinsMade++;
        coin.name = "Coin" + coinsMade;
        CoinInfo coinInfo = coin.transform.GetChild(0).GetComponent<CoinInfo>();
        coinInfo.CoinsEarnValue = coins;
        coinInfo.ChairNo = ChairNo;
        FindObjectOfType<UIButtonsTap>().CoinPrefArray.Add(coin);
    }
}
