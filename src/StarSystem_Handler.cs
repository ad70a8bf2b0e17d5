/*
 * Scores a finished level on three star objects, pays a coin bonus by rank, saves the rank, then
 * counts the coin total up on screen before handing control back to the gameplay handler.
 * initializeStars must run first, because it sets currentPos and coinsEarned, which the counting
 * coroutine reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarSystem_Handler : MonoBehaviour {

    public int currentPos;
    public int coinsEarned;

    public GameObject star1, star2, star3, coinsText;


    /// <summary>
    /// temp is a rank where 0 is best: 0 adds 1000 coins, 1 adds 700, and 2 or more adds 300. A
    /// negative value matches no branch, so it pays nothing and switches no stars, yet it is still
    /// saved.
    /// </summary>
    public void initializeStars(int temp){
        currentPos = temp;

        if(currentPos == 0){
            starStats_InChild(0,true,true,true);
            starStats_InChild(1,false,false,false);
            MyStoreHandler.myStoreInstance.setTotalCoins(MyStoreHandler.myStoreInstance.getTotalCoins() + 1000);
        }
        else if(currentPos == 1){
            starStats_InChild(0,true,true,false);
            starStats_InChild(1,false,false,true);
            MyStoreHandler.myStoreInstance.setTotalCoins(MyStoreHandler.myStoreInstance.getTotalCoins() + 700);
        }
        else if(currentPos >= 2){
            starStats_InChild(0,true,false,false);
            starStats_InChild(1,false,true,true);
            MyStoreHandler.myStoreInstance.setTotalCoins(MyStoreHandler.myStoreInstance.getTotalCoins() + 300);
        }

        // Holds the whole store total after the bonus, not the bonus itself, so the count-up runs
        // from zero to the full balance.
        coinsEarned = MyStoreHandler.myStoreInstance.getTotalCoins();

        PlayerPrefs.SetInt("levelStars" + Gameplay_Script_Handler.gsh.selectedLevel_Prefs,currentPos);

        StartCoroutine(delayedCoinTextShower());
    }

    void starStats_InChild(int temp,bool s1, bool s2, bool s3){
        star1.transform.GetChild(temp).gameObject.SetActive(s1);
        star2.transform.GetChild(temp).gameObject.SetActive(s2);
        star3.transform.GetChild(temp).gameObject.SetActive(s3);
    }

    IEnumerator delayedCoinTextShower(){

        // Steps by 25 and stops below the total, so a total of 1010 shows 0, 25 ... 1000. The
        // write after the loop then shows the exact 1010.
        for(int i = 0; i < coinsEarned; i = i + 25){
            coinsText.transform.localScale = new Vector3(1.3f,1.3f,1.3f);

            coinsText.GetComponent<Text>().text = i.ToString();

            yield return new WaitForSeconds(0.0001f);
            
            coinsText.transform.localScale = new Vector3(1f,1f,1f);
        }

        coinsText.GetComponent<Text>().text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();

        StartCoroutine(Gameplay_Script_Handler.gsh.delayedTimeScaler_CompleteFail());
    }

}
