/*
 * Maps a level index to the name of its scene, falling back to the menu scene.
 */
using UnityEngine;

public class IndexLevels : MonoBehaviour //Armazenar os nomes de cada lvl individualmente
{//Bem como sua organização na pasta de assests
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Indices run in three stages of eleven: 0 to 9 are stage A levels and 10 its boss, 11 to 21
    /// do the same for B, and 22 to 32 for C. So the stage is i / 11 and the place within it is i %
    /// 11. For example, 12 gives stage 1, place 1, which is Level_B_002_Vertical. Negative numbers,
    /// 33 and anything larger return Menu, since 33 passes the range check but no branch matches
    /// it.
    /// </summary>
    public string GetLe(int i)
    {
        // This default is kept when no branch below assigns a name.
        string le = ("Menu");
        // The checks are separate ifs, not else-ifs, so every one is tested. At most one can match
        // because each compares to a different number.
        if (i >= 0)
        {
            if (i <= 33)
            {
                if (i == 0)
                {
                    // Index 0 gives the same scene that Cinematic loads after its slides.
                    le = ("Level_A_001");

                }
                if (i == 1)
                {
                    le = ("Level_A_002");

                }
                if (i == 2)
                {
                    le = ("Level_A_003_PrimeiraCaverna");

                }
                if (i == 3)
                {
                    le = ("Level_A_004");

                }
                if (i == 4)
                {
                    le = ("Level_A_005_SeguirPlataforma");

                }
                if (i == 5)
                {
                    le = ("Level_A_006");

                }
                if (i == 6)
                {
                    le = ("Level_A_007_Projeteis");

                }
                if (i == 7)
                {
                    le = ("Level_A_008");

                }
                if (i == 8)
                {
                    le = ("Level_A_009_ChavesEPortas");

                }
                if (i == 9)
                {
                    le = ("Level_A_010");

                }
                if (i == 10)
                {
                    // Each boss scene closes a stage, so the next stage starts at the following
                    // index.
                    le = ("Level_A_Boss");

                }
                if (i == 11)
                {
                    le = ("Level_B_001");

                }
                if (i == 12)
                {
                    le = ("Level_B_002_Vertical");

                }
                if (i == 13)
                {
                    le = ("Level_B_003");

                }
                if (i == 14)
                {
                    le = ("Level_B_004_FallPlatforms");

                }
                if (i == 15)
                {
                    le = ("Level_B_005");

                }
                if (i == 16)
                {
                    le = ("Level_B_006_VariasCavernas");

                }
                if (i == 17)
                {
                    le = ("Level_B_007");

                }
                if (i == 18)
                {
                    le = ("Level_B_008_Labirinto");

                }
                if (i == 19)
                {
                    le = ("Level_B_009");

                }
                if (i == 20)
                {
                    le = ("Level_B_010");

                }
                if (i == 21)
                {
                    le = ("Level_B_Boss");

                }
                if (i == 22)
                {
                    le = ("Level_C_001");

                }
                if (i == 23)
                {
                    le = ("Level_C_002_Elevator");

                }
                if (i == 24)
                {
                    le = ("Level_C_003");

                }
                if (i == 25)
                {
                    le = ("Level_C_004_Saws");

                }
                if (i == 26)
                {
                    le = ("Level_C_005");

                }
                if (i == 27)
                {
                    le = ("Level_C_006_BattleCounter");

                }
                if (i == 28)
                {
                    le = ("Level_C_007");

                }
                if (i == 29)
                {
                    le = ("Level_C_008_Presser");

                }
                if (i == 30)
                {
                    le = ("Level_C_009");

                }
                if (i == 31)
                {
                    le = ("Level_C_010");

                }
                if (i == 32)
                {
                    // 32 is the last index with a name.
                    le = ("Level_C_Boss");

                }
            }
        }
        return (le);
    }
}
