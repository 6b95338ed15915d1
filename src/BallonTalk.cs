/*
 * Runs a dialogue bubble. Start takes the lines from the sibling CharTalkA, shows the first, hides
 * the bubble and picks which button prompt stays visible. Each NextTalk call then shows the next
 * line. After the last line it sets EndDialogue on the prisoner and destroys the bubble.
 */
using UnityEngine;
using TMPro;

public class BallonTalk : MonoBehaviour
{
    private GameObject[] BtnContinue;
    public TextMeshPro Text;
    private string[] Falas;
    private CharTalkA CTA;
    public int Ntalk;
    public Prisioner TalkingPrisioner;
    public VersionManager VM;

    // Start is called before the first frame update
    void Start()
    {
        // VM.PC is set true here, so the PC prompt branch below is the one taken.
        VM = new VersionManager();
        VM.PC = true;
        Text = gameObject.transform.GetChild(0).GetChild(0).GetComponent<TextMeshPro>();
        CTA = GetComponent<CharTalkA>();
        GetTalks();
        if(VM.PC)
        {
          // With a joystick listed, prompt child 1 is hidden, otherwise child 0; child 2 is hidden
          // in both cases.
          if(Input.GetJoystickNames().Length != 0)
          {
            gameObject.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
          }
          else
          {
             gameObject.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
          }
           
            gameObject.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            gameObject.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            gameObject.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
        }

    }
    void GetTalks()
    {
        Falas = CTA.GetTalk();
        Text.text = Falas[0];
        // The bubble is hidden as soon as it is filled; Start keeps running, so the prompt setup
        // still happens.
        gameObject.SetActive(false);
    }

    public void NextTalk()
    {
        if(Ntalk < Falas.Length - 1)
        {
            Ntalk++;
            Text.text = Falas[Ntalk];
        }
        else
        {
            TalkingPrisioner.EndDialogue = true;
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
