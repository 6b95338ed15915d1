/*
 * Fills three arrays of per-level numbers for stages A, B and C from PlayerPrefs strings. Each
 * method first writes fixed strings to its stage's ten keys and then reads keys back with
 * int.Parse. So the arrays hold the written constants rather than values saved earlier. GetLevelsA
 * also takes a slot: slot 2 reads the keys it just wrote, while slots 1 and 0 read keys with a B_
 * or C_ prefix instead. The arrays are not allocated here and need at least ten entries each.
 */
using UnityEngine;

public class LevelsPlayerPrefs : MonoBehaviour //Armazenar e interpretar os niveis disponíveis
{                                               //Por salvamento
    /// <summary>
    /// Indexed 0 to 9 for the stage's levels 001 to 010.
    /// </summary>
    public int[] LevelAPrefs;
    /// <summary>
    /// Filled by GetLevelsB.
    /// </summary>
    public int[] LevelBPrefs;
    /// <summary>
    /// Filled by GetLevelsC.
    /// </summary>
    public int[] LevelCPrefs;
    public int[] SecondLevelASignal;
    public int[] ThirdLevelASignal;
    public int[] PersonLevalA;

    //Cálculo de Nivel por Salvamento:
    //A Priori, o booleano está com determinado valor e, ao decorrer do jogo estes valores podem mudar

    //incremento = Booleado*valor_na_index ou Booleado*(valor_modificado);
    //resultado = Valor1+Valor2+Valor3+...+ Valor33  
    //Com o resultado, tu faz a associação dos níveis
    //Por exemplo:
    //Se resultado = 31 = Level_A_010 e assim por diante para os outros

    //Na hora de indentificar se o jogador chegou em tal nível, então fazemos o seguinte cálculo,
    //que pode ser compreendido intuitivamente (resumindo az condições)
    //pegando o resultado levamos ao 2  e deduzindo a quantidade binária
    //E assim sabemos se o elemento está(1) ou não está(0) no resultado

    // 0 1 0 0 0
    // 0 1 2 3 4
    void Start()
    {
        
    }

    /// <summary>
    /// SlotToInterage chooses which set of keys feeds LevelAPrefs: 2 for the plain names, 1 for B_
    /// and 0 for C_.
    /// </summary>
    public void GetLevelsA(int SlotToInterage)
    {
        // These ten writes happen on every call, before any read, and replace whatever the LevelA
        // keys held.
        PlayerPrefs.SetString("LevelA001Prefs", "31");
        PlayerPrefs.SetString("LevelA002Prefs", "31");
        PlayerPrefs.SetString("LevelA003Prefs", "31");
        PlayerPrefs.SetString("LevelA004Prefs", "31");
        PlayerPrefs.SetString("LevelA005Prefs", "31");
        PlayerPrefs.SetString("LevelA006Prefs", "31");
        PlayerPrefs.SetString("LevelA007Prefs", "31");
        PlayerPrefs.SetString("LevelA008Prefs", "31");
        PlayerPrefs.SetString("LevelA009Prefs", "31");
        PlayerPrefs.SetString("LevelA010Prefs", "31");

        // This first read is overwritten in each case that reads. For a slot other than 0, 1 or 2
        // nothing is read and LevelAPrefs keeps its old contents.
        string PrefsLevel = PlayerPrefs.GetString("LevelA001Prefs");
        // The default branch comes first in the text, but in a switch it still runs only when no
        // case matches.
        switch (SlotToInterage)
        {
            default:
                break;
            case 2:
            // Reads the keys written above, so every entry becomes 31.
            PrefsLevel = PlayerPrefs.GetString("LevelA001Prefs");
            // Values written with SetString can be read with GetString straight away in the same
            // session, so the parse sees 31.
            LevelAPrefs[0] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("LevelA002Prefs");
            LevelAPrefs[1] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("LevelA003Prefs");
            LevelAPrefs[2] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("LevelA004Prefs");
            LevelAPrefs[3] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("LevelA005Prefs");
            LevelAPrefs[4] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("LevelA006Prefs");
            LevelAPrefs[5] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("LevelA007Prefs");
            LevelAPrefs[6] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("LevelA008Prefs");
            LevelAPrefs[7] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("LevelA009Prefs");
            LevelAPrefs[8] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("LevelA010Prefs");
            LevelAPrefs[9] = int.Parse(PrefsLevel);
            break;
            case 1:
            // The B_ keys are not written in this class, so these reads get whatever was stored
            // under them before. int.Parse throws a FormatException if that text is not a whole
            // number, and entries set before the throw stay changed.
            PrefsLevel = PlayerPrefs.GetString("B_LevelA001Prefs");
            LevelAPrefs[0] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("B_LevelA002Prefs");
            LevelAPrefs[1] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("B_LevelA003Prefs");
            LevelAPrefs[2] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("B_LevelA004Prefs");
            LevelAPrefs[3] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("B_LevelA005Prefs");
            LevelAPrefs[4] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("B_LevelA006Prefs");
            LevelAPrefs[5] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("B_LevelA007Prefs");
            LevelAPrefs[6] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("B_LevelA008Prefs");
            LevelAPrefs[7] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("B_LevelA009Prefs");
            LevelAPrefs[8] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("B_LevelA010Prefs");
            LevelAPrefs[9] = int.Parse(PrefsLevel);
            break;
            case 0:
            // Same pattern as slot 1, using the C_ prefix.
            PrefsLevel = PlayerPrefs.GetString("C_LevelA001Prefs");
            LevelAPrefs[0] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("C_LevelA002Prefs");
            LevelAPrefs[1] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("C_LevelA003Prefs");
            LevelAPrefs[2] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("C_LevelA004Prefs");
            LevelAPrefs[3] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("C_LevelA005Prefs");
            LevelAPrefs[4] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("C_LevelA006Prefs");
            LevelAPrefs[5] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("C_LevelA007Prefs");
            LevelAPrefs[6] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("C_LevelA008Prefs");
            LevelAPrefs[7] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("C_LevelA009Prefs");
            LevelAPrefs[8] = int.Parse(PrefsLevel);
            PrefsLevel = PlayerPrefs.GetString("C_LevelA010Prefs");
            LevelAPrefs[9] = int.Parse(PrefsLevel);
            break;
        }
    }
    public void GetLevelsB()
    {
        // Fixed values are written before reading. With these, LevelBPrefs ends as
        // 0,0,0,0,0,31,31,31,31,31, since "00" parses to 0.
        PlayerPrefs.SetString("LevelB001Prefs", "00");
        PlayerPrefs.SetString("LevelB002Prefs", "00");
        PlayerPrefs.SetString("LevelB003Prefs", "00");
        PlayerPrefs.SetString("LevelB004Prefs", "00");
        PlayerPrefs.SetString("LevelB005Prefs", "00");
        PlayerPrefs.SetString("LevelB006Prefs", "31");
        PlayerPrefs.SetString("LevelB007Prefs", "31");
        PlayerPrefs.SetString("LevelB008Prefs", "31");
        PlayerPrefs.SetString("LevelB009Prefs", "31");
        PlayerPrefs.SetString("LevelB010Prefs", "31");

        // Each key is read back in order into the matching index, with 001 going to index 0
        // through 010 going to index 9.
        string PrefsLevel = PlayerPrefs.GetString("LevelB001Prefs");
        LevelBPrefs[0] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelB002Prefs");
        LevelBPrefs[1] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelB003Prefs");
        LevelBPrefs[2] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelB004Prefs");
        LevelBPrefs[3] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelB005Prefs");
        LevelBPrefs[4] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelB006Prefs");
        LevelBPrefs[5] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelB007Prefs");
        LevelBPrefs[6] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelB008Prefs");
        LevelBPrefs[7] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelB009Prefs");
        LevelBPrefs[8] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelB010Prefs");
        LevelBPrefs[9] = int.Parse(PrefsLevel);
    }
    public void GetLevelsC()
    {
        // This is the reverse split of stage B: the first five keys get 31 and the last five get
        // "00". So LevelCPrefs ends as 31,31,31,31,31,0,0,0,0,0.
        PlayerPrefs.SetString("LevelC001Prefs", "31");
        PlayerPrefs.SetString("LevelC002Prefs", "31");
        PlayerPrefs.SetString("LevelC003Prefs", "31");
        PlayerPrefs.SetString("LevelC004Prefs", "31");
        PlayerPrefs.SetString("LevelC005Prefs", "31");
        PlayerPrefs.SetString("LevelC006Prefs", "00");
        PlayerPrefs.SetString("LevelC007Prefs", "00");
        PlayerPrefs.SetString("LevelC008Prefs", "00");
        PlayerPrefs.SetString("LevelC009Prefs", "00");
        PlayerPrefs.SetString("LevelC010Prefs", "00");

        // Read back the same way as in GetLevelsB, with key 001 going to index 0 through key 010
        // going to index 9.
        string PrefsLevel = PlayerPrefs.GetString("LevelC001Prefs");
        LevelCPrefs[0] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelC002Prefs");
        LevelCPrefs[1] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelC003Prefs");
        LevelCPrefs[2] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelC004Prefs");
        LevelCPrefs[3] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelC005Prefs");
        LevelCPrefs[4] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelC006Prefs");
        LevelCPrefs[5] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelC007Prefs");
        LevelCPrefs[6] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelC008Prefs");
        LevelCPrefs[7] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelC009Prefs");
        LevelCPrefs[8] = int.Parse(PrefsLevel);
        PrefsLevel = PlayerPrefs.GetString("LevelC010Prefs");
        LevelCPrefs[9] = int.Parse(PrefsLevel);
    }
}
