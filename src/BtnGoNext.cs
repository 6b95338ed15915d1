/*
 * Replaces the current scene with the scene named LoadingScene whenever GoNext is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BtnGoNext : MonoBehaviour
{
    public void GoNext()
    {
        SceneManager.LoadScene("LoadingScene");
    }
}
