using UnityEngine;

/// <summary>
/// Spawns a stone every MaxTimeStone seconds with VelocityToSet as its speed.
/// </summary>
public class SpawnerRollingStone : MonoBehaviour
{
    public bool Tutorial;
    bool TutorialShown;
    public GameObject Stone;
    public float TimeSpawnStone;
    public float MaxTimeStone;
    public float VelocityToSet;

    void Start()
    {
        // Zero means unset and becomes 4 seconds.
        if(MaxTimeStone == 0)
            MaxTimeStone = 4;
        // In tutorial mode the timer starts full so the first stone appears on the next frame.
        if(Tutorial)
            TimeSpawnStone = MaxTimeStone;
    }

    void Update()
    {
        TimeSpawnStone += Time.deltaTime;

        if(TimeSpawnStone > MaxTimeStone)
        {
            // A VelocityToSet of zero becomes the stone's default 5 in its Start.
            GameObject NewStone = Instantiate(Stone, transform.position, transform.rotation);
            NewStone.GetComponent<RollingStone>().Velocity = VelocityToSet;
            TimeSpawnStone = 0;

            // Only the first stone after tutorial mode is enabled shows the hint and stops the
            // player; Tutorial is then cleared so the next spawn, and only that one (TutorialShown),
            // hides the message and frees the player.
            if(Tutorial)
            {
                GameObject.Find("Canvas").GetComponent<ManagerUI>().Message.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = "Walk on stone!"; 
                GameObject.Find("Canvas").GetComponent<ManagerUI>().Message.SetActive(true);
                GameObject.Find("Canvas").GetComponent<ManagerUI>().Message.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,50);
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Talking = true;
                NewStone.GetComponent<RollingStone>().ShowTutorial = true;
                Tutorial = false;
                TutorialShown = true;
            }
            else if(TutorialShown)
            {
                GameObject.Find("Canvas").GetComponent<ManagerUI>().Message.SetActive(false);
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Talking = false;
                TutorialShown = false;
            }



        }
    }

}
