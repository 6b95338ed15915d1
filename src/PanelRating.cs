/*
 * Rating panel whose buttons open the store page or close it; Update also closes the panel each
 * frame.
 */
using UnityEngine;
public class PanelRating : MonoBehaviour
{
    private void Start()
    {
        
    }

    public void RateGame()
    {
        // Stores -1 under "RateGame" in PlayerPrefs before the store page opens.
        PlayerPrefs.SetInt("RateGame", -1);
        Application.OpenURL("market://details?id=com.example.game.free");
        gameObject.SetActive(false);

    }
    public void NoRateGame()
    {
        gameObject.SetActive(false);

    }
    void Update()
    {
        NoRateGame();
    }
}
