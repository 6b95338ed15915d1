/*
 * Holds the PC flag that other scripts read, and sets up the menu canvases or the in-level touch
 * controls to match it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VersionManager : MonoBehaviour
{
    //Esse script ajuda na ativação dos recursos de computador e celular

    [HideInInspector]
    public bool PC;
    public GameObject MobileMenuCanvas;
    public GameObject PCMenuCanvas;
    GameObject Canvas;
    public GameObject FlamePrefab;

    private void Awake()
    {
        // PC is set to false before the menu check reads it, so in the menu scene MobileMenuCanvas
        // is the one made active.
        PC = false;
        //Ativa o canvas correspondente à versão.
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            PCMenuCanvas = GameObject.Find("PCMenuCanvas");
            MobileMenuCanvas = GameObject.Find("MenuCanvas");
            if (PC)
            {
                PCMenuCanvas.SetActive(true);
                MobileMenuCanvas.SetActive(false);
            }
            else
            {                
                // GameObject.Find returns only active objects, so this check keeps a missing or
                // inactive PCMenuCanvas from being used.
                if (GameObject.Find("PCMenuCanvas"))
                {
                    PCMenuCanvas.SetActive(false);
                }                
                MobileMenuCanvas.SetActive(true);
                
            }
        }
    }
    void Start()
    {
        // In PC mode, in any scene other than Menu and LoadingScene, the level Canvas is marked as
        // the PC version and its touch buttons and pause button are hidden.
        if (PC)
        {
            if (SceneManager.GetActiveScene().name != "Menu")
            {
                if (SceneManager.GetActiveScene().name != "LoadingScene")
                {
                    Canvas = GameObject.Find("Canvas");
                    Canvas.GetComponent<ManagerUI>().PCVersion = true;
                    Canvas.transform.Find("LeftArrow").gameObject.SetActive(false);
                    Canvas.transform.Find("RightArrow").gameObject.SetActive(false);
                    Canvas.transform.Find("JumpBtn").gameObject.SetActive(false);
                    Canvas.transform.Find("AttackBtn").gameObject.SetActive(false);
                    Canvas.transform.Find("ShootBtn").gameObject.SetActive(false);
                    Canvas.transform.Find("GoldenBtn").gameObject.SetActive(false);
                    Canvas.transform.Find("BtnPause").gameObject.SetActive(false);
                }
            }
        }
    }
}
