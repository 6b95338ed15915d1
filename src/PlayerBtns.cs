/*
 * Turns keyboard and joystick input into calls and flags on the Player each frame, and offers the
 * same actions as public methods for the touch buttons. Update does nothing unless the Player
 * exists and is neither dead nor turning golden. It cycles weapon and spell within the counts
 * unlocked in SaveLoad, then routes movement, jump, attack, spell and golden inputs. Most methods
 * only set Player fields such as TouchRight, TouchJump or TouchAttack for the Player to act on.
 * Attack doubles as the interact button: it tries a chest, a talk balloon and a cave entrance
 * before it attacks.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerBtns : MonoBehaviour
{
    public Player P;
    /// <summary>
    /// Axis values read each frame in Update, from -1 to 1.
    /// </summary>
    public float h;
    public float v;
    int LastDirection;
    public bool InCaveEntrance;
    /// <summary>
    /// When not null, Attack enters this cave instead of attacking.
    /// </summary>
    public CaveEntrance CE;

    public ManagerUI MUI;
    /// <summary>
    /// Chest or talk balloon in reach; ObjectToInteractID tells which, 0 for a Bau chest and 1 for
    /// a BallonTalk.
    /// </summary>
    public GameObject ObjectToInteract;
    public int ObjectToInteractID;
    /// <summary>
    /// Touch presses only set these flags; Update makes the change on its next frame and clears
    /// them.
    /// </summary>
    bool TouchChangeWeapon;
    bool TouchChangeSpell;
    SaveLoad SL;

    //Botões
    public Button RightBtn;
    public Button LeftBtn;
    public Button AttackBtn;
    public Button GoldenBtn;
    public Button SpellBtn;
    public Button JumpBtn;

    void Start()
    {
        MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();        
        SL = MUI.GetComponent<SaveLoad>();
    }
    //Dependendo da plataforma usada sao chamadas as funções baseadas nos botões de celular ou do teclado
    void Update()
    {        
        if (Input.GetKeyDown(KeyCode.R))
        {
            Destroy(GameObject.Find("LoadingObject"));
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        h = Input.GetAxis("Horizontal");
        v = Input.GetAxis("Vertical");

        // All input is ignored while the player is turning golden or dead, releases included, so a
        // key let go in that time is never seen.
        if (P && !P.TransformingGold && !P.IsDead)
        {
            //Trocar magia
            if (Input.GetKeyDown(KeyCode.Q) || TouchChangeSpell)
            {
                // Cycles within the unlocked spells. With TempSpell 1 it goes 0, 1, 0; with 2 it
                // goes 0, 1, 2, 0; at 0 or -1 it stays on 0.
                switch (P.SpellID)
                {
                    case 0:
                        if (SL.TempSpell > 0)
                        {
                            P.SpellID = 1;
                        }
                        break;
                    case 1:
                        if (SL.TempSpell > 1)
                        {
                            P.SpellID = 2;
                        }
                        else
                        {
                            P.SpellID = 0;
                        }
                        break;
                    case 2:
                        P.SpellID = 0;
                        break;
                }
                MUI.AtualSpell = P.SpellID;
                MUI.NBlinkChange = 4;
                MUI.TimeChangeSpell = 0.0001f;
                TouchChangeSpell = false;
            }
            if ((Input.GetKeyDown(KeyCode.E) || (TouchChangeWeapon && !P.Talking && !P.IsGoldenForm)))
            {
                // Same cycle for weapons but with >=, so TempWeapon 1 gives 0, 1, 0. The touch
                // path also needs the player not talking and not golden.
                switch (P.AttackID)
                {
                    case 0:
                        if (SL.TempWeapon >= 1)
                        {
                            P.AttackID = 1;
                        }
                        break;
                    case 1:
                        if (SL.TempWeapon >= 2)
                        {
                            P.AttackID = 2;
                        }
                        else
                        {
                            P.AttackID = 0;
                        }
                        break;
                    case 2:
                        P.AttackID = 0;
                        break;
                }
                // NArrowText shows only for weapon 2, which Attack also gates on P.NArrow.
                if (P.AttackID == 2)
                {
                    MUI.NArrowText.gameObject.SetActive(true);
                }
                else
                {
                    MUI.NArrowText.gameObject.SetActive(false);
                }
                MUI.AtualWeapon = P.AttackID;
                MUI.NBlinkChange = 4;
                MUI.TimeChangeWeapon = 0.0001f;                
                TouchChangeWeapon = false;
            }
            //Botões de movimento
            if ((Input.GetKey(KeyCode.RightArrow) || (h > 0.5f && !P.Talking && !P.Freezed && !P.IsDead)))         //Andar para direita
            {
                // The stick counts as pressed beyond 0.5 and as released below 0.1, so an h of 0.3
                // neither starts nor stops a move. LastDirection records which side moved last, so
                // only that side's release check reacts to the stick.
                LastDirection = 1;
                RightArrowDown();
            }
            // LastDirection is not cleared here. After a right move, this branch runs on every
            // later frame while h stays under 0.1 and the key is up, and it sets horizontal
            // velocity to 0 each time until a left move sets it to -1.
            if (Input.GetKeyUp(KeyCode.RightArrow) || (h < 0.1f && LastDirection == 1 && !Input.GetKey(KeyCode.RightArrow) && !P.Talking && !P.Freezed))
            {
                RightArrowUP();
            }
            if ((Input.GetKey(KeyCode.LeftArrow) || (h < -0.5f && !P.Talking && !P.Freezed && !P.IsDead)))          //Andar para esquerda
            {
                LastDirection = -1;
                LeftArrowDown();
            }
            if (Input.GetKeyUp(KeyCode.LeftArrow) || (h > -0.1f && LastDirection == -1 && !Input.GetKey(KeyCode.LeftArrow) && !P.Talking && !P.Freezed))
            {
                LeftArrowUP();
            }
            //Botões Ação
            if ((Input.GetKey(KeyCode.D)) && !P.Talking && !P.Freezed && !P.IsDead)         //Virar em ouro
            {
                GoldenActivate();
            }
            // && binds before ||. The joystick button jumps when the down arrow is not held and
            // the stick is not pushed down. The Up arrow jumps only when the player is not
            // talking, frozen or dead. Jump itself checks talking and dead again for both.
            if (Input.GetButton("JoystickFire0") && !Input.GetKey(KeyCode.DownArrow) && v > -0.1f || Input.GetKey(KeyCode.UpArrow) && !P.Talking && !P.Freezed && !P.IsDead)         //Pular
            {                
                Jump();
            }
            if (Input.GetButtonUp("JoystickFire0", "") || Input.GetKeyUp(KeyCode.UpArrow) && !P.Talking)          //Soltar pulo
            {
                JumpRelease();
            }
            // Casting needs a spell unlocked, so TempSpell must not be -1 here, and ShootFireBall
            // also needs mana above 0.
            if ((Input.GetButtonDown("JoystickFire1") || Input.GetKeyDown(KeyCode.S)))         //Pressionar botão de magia
            {
                if (SL.TempSpell != -1 && !P.Talking && !P.Freezed && !P.IsDead)
                {
                    ShootFireBall();
                }
            }
            if (Input.GetButtonUp("JoystickFire1", "") || Input.GetKeyUp(KeyCode.S))         //Soltar botão de magia
            {                
                SpellRelease();
            }
            // Because of the grouping, only the A key is checked for Freezed and IsDead here;
            // Attack checks dead and the golden transform again for both inputs.
            if (Input.GetButtonDown("JoystickFire2") || (Input.GetKeyDown(KeyCode.A)) && !P.Freezed && !P.IsDead)          //Pressionar botão de ataque
            {
                Attack();
            }
            if (Input.GetButtonUp("JoystickFire2", "") || Input.GetKeyUp(KeyCode.A))           //Soltar botão de ataque
            {               
                AttackRelease();
            }
            if ((Input.GetButtonDown("JoystickFire3")) && !P.Freezed && !P.IsDead)         //Pressionar botão golden
            {
                print("JoystickFire3");
                GoldenActivate();
            }
            if (Input.GetButtonUp("JoystickFire3","") || Input.GetKeyUp(KeyCode.D))          //Soltar botão golden
            {
                GoldenRelease();
            }            
            
            // The down arrow, or a downward stick together with the jump button's release, sets
            // SwipeDown to drop through platforms, except while InMercant.
            if (Input.GetKeyDown(KeyCode.DownArrow) || v < -0.2f && Input.GetButtonUp("JoystickFire0","dn") && !P.Freezed && !P.IsDead)             //Deixar o personagem atravessar plataformas
            {
                if (!P.InMercant)
                {
                    P.SwipeDown = true;
                }                
            }     
        }
    }

    //Botões de celular
    public void RightArrowDown()
    {
        if (!P.TransformingGold && !P.Talking && !P.IsDead)
        {
            P.TouchRight = true;
        }
    }
    /// <summary>
    /// Stops horizontal motion on release, except on a rolling stone, where that velocity is left
    /// alone; TouchRight is cleared either way.
    /// </summary>
    public void RightArrowUP()
    {
        if (!P.InRollingStone)
        {
            P.Body.velocity = new Vector2(0, P.Body.velocity.y);
        }
        P.TouchRight = false;
    }
    public void LeftArrowDown()
    {
        if (!P.TransformingGold && !P.Talking && !P.IsDead)
        {
            P.TouchLeft = true;
        }
    }
    public void LeftArrowUP()
    {
        if (!P.InRollingStone)
        {
            P.Body.velocity = new Vector2(0, P.Body.velocity.y);
        }
        P.TouchLeft = false;
    }
    public void Jump()
    {
        // No jump request is made while DoubleJump is set on the Player.
        if (!P.DoubleJump && !P.Talking && !P.IsDead)
        {
            P.TouchJump = true;

        }
    }
    /// <summary>
    /// Each release counts as a jump and adds one to JumpNumber. Starting from 0, the second
    /// release takes it past 1 and turns off double jumping.
    /// </summary>
    public void JumpRelease()
    {
        P.TimePressedJump = 0;
        P.JumpNumber += 1;        
        P.TouchJump = false;
        P.Jump = false;
        if (P.JumpNumber > 1)
        {
            P.CanDoubleJump = false;
        }
    }
    public void ChangeWeapon()
    {
        if (!P.Talking  && !P.IsGoldenForm)
        {
            TouchChangeWeapon = true;
        }
    }
    public void ChangeSpell()
    {
        TouchChangeSpell = true;
    }
    /// <summary>
    /// Chest, balloon, cave and attack are tried in that order, and a chest that grants something
    /// or a balloon returns early. A chest counts as opened once its sprite is BauAberto.
    /// </summary>
    public void Attack()
    {
        if (!P.TransformingGold && !P.IsDead)
        {
            if (ObjectToInteract)
            {
                if (ObjectToInteractID == 0)
                {
                    // Within one chest, a weapon wins over a spell and a spell over a relic. Each
                    // is granted through WeaponSpellManager or RelicsManager on this same
                    // GameObject.
                    if (ObjectToInteract.GetComponent<Bau>().HasWeapon && ObjectToInteract.GetComponent<SpriteRenderer>().sprite != ObjectToInteract.GetComponent<Bau>().BauAberto)
                    {
                        ObjectToInteract.GetComponent<SpriteRenderer>().sprite = ObjectToInteract.GetComponent<Bau>().BauAberto;
                        GetComponent<ManagerUI>().GetBau = true;
                        GetComponent<WeaponSpellManager>().CollectItem(0, ObjectToInteract.GetComponent<Bau>().WeaponID);
                        return;
                    }
                    else if (ObjectToInteract.GetComponent<Bau>().HasSpell && ObjectToInteract.GetComponent<SpriteRenderer>().sprite != ObjectToInteract.GetComponent<Bau>().BauAberto)
                    {
                        ObjectToInteract.GetComponent<SpriteRenderer>().sprite = ObjectToInteract.GetComponent<Bau>().BauAberto;
                        GetComponent<ManagerUI>().GetBau = true;
                        GetComponent<WeaponSpellManager>().CollectItem(1, ObjectToInteract.GetComponent<Bau>().SpellID);
                        return;
                    }
                    else if (ObjectToInteract.GetComponent<Bau>().HasRelic)
                    {
                        // A press while the relic panel is ready closes it instead of handling the
                        // chest again.
                        if (GetComponent<RelicsManager>().ReadyToClosePannel)
                        {
                            GetComponent<RelicsManager>().ClosePannel(ObjectToInteract);
                            return;
                        }
                        else
                        {
                            if (ObjectToInteract.GetComponent<SpriteRenderer>().sprite != ObjectToInteract.GetComponent<Bau>().BauAberto)
                            {
                                ObjectToInteract.GetComponent<SpriteRenderer>().sprite = ObjectToInteract.GetComponent<Bau>().BauAberto;
                                GetComponent<ManagerUI>().GetBau = true;

                                if (ObjectToInteract.GetComponent<Bau>().HasRelic)
                                {
                                    print("coletando...");
                                    GetComponent<RelicsManager>().CollectRelic(ObjectToInteract.GetComponent<Bau>().RelicID, ObjectToInteract.GetComponent<Bau>().PieceID);
                                }
                            }
                        }
                    }
                }
                if (ObjectToInteractID == 1)
                {
                    ObjectToInteract.GetComponent<BallonTalk>().NextTalk();
                    return;
                }
            }
            if (CE && !P.Talking)
            {
                CE.Enter = true;
                print("ToqueEntrar");
            }
            // An attack needs both CE and ObjectToInteract to be null, so an opened chest still
            // blocks attacking while it stays set. Weapon 2 attacks only while NArrow is above 0.
            if (!CE && !ObjectToInteract && !P.Talking)
            {
                if (P.AttackID != 2 || (P.AttackID == 2 && P.NArrow > 0))
                {
                    P.TouchAttack = true;
                }
            }

        }
    }
    public void ShootFireBall()
    {
        if (!P.TransformingGold && !P.Talking && !P.IsDead && P.ManaIndex > 0)
        {
            P.ShootFireBall = true;
        }
    }
    /// <summary>
    /// Holding D calls this every frame, but setting TransformingGold here makes later calls, and
    /// Update itself, skip it while the transform runs. Golden must be above 0.
    /// </summary>
    public void GoldenActivate()
    {
        if (P.Golden > 0 && !P.IsGoldenForm && !P.TransformingGold && !P.Talking && !P.IsDead)
        {
            P.TimeTransform = 0;
            P.TransformingGold = true;
        }
    }
    public void AttackRelease()
    {

    }
    public void SpellRelease()
    {        
    }
    public void GoldenRelease()
    {
    }    
}
