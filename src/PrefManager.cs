using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Управление параметрами.
/// </summary>
public class PrefManager : MonoBehaviour {


    /// <summary>
    /// Every string below is a PlayerPrefs key or key prefix, so renaming one makes values saved
    /// under the old key unreachable.
    /// </summary>
    public static string Difficult = "Difficult";

    public static string SoundEffect = "SoundEffect";
    public static string SoundMusic = "SoundMusic";

    public static string UnlockLevel = "UnlockLevel";
    public static string UnlockStage = "UnlockStage";
    
    

    //постройки посленого этапа
    public static string TowerNumAfterStage = "TowerNumAfterStage_";
    /// <summary>
    /// Keys for the towers saved after the last stage. The overloads below add "_" plus each
    /// number, so only the key prefixes are stored here.
    /// </summary>
    public static string TowerTypeAfterStage = "TowerTypeAfterStage";
    public static string TowerLevelAfterStage = "TowerLevelAfterStage";
    public static string TowerXAfterStage = "TowerXAfterStage";
    public static string TowerYAfterStage = "TowerYAfterStage";
    public static string TowerAngAfterStage = "TowerAngAfterStage";

    /// <summary>
    /// Key for the money saved with the stage.
    /// </summary>
    public static string StageMoney = "StageMoney";

    
	//постройки текущего этапа
    public static string TowerNumInStage = "TowerNumInStage_";
    public static string TowerTypeInStage = "TowerTypeInStage";
    public static string TowerLevelInStage = "TowerLevelInStage";
    public static string TowerXInStage = "TowerXInStage";
    public static string TowerYInStage = "TowerYInStage";
    public static string TowerAngInStage = "TowerAngInStage";
    public static string TowerStarsInStage = "TowerStarsInStage";
    public static string TowerXpDamageInStage = "TowerXpDamageInStage";
    public static string TowerXpSpeedInStage = "TowerXpSpeedInStage";
    public static string TowerXPInStage = "TowerXPInStage";

    /// <summary>
    /// Keys for bonus values. The three prefixes ending in "_" also get a doubled underscore once
    /// indexed.
    /// </summary>
    public static string BonusDamage = "BonusDamage";
    public static string BonusAS = "BonusAS";
    public static string TowerBonus = "Tower_IdBonus_";
    public static string PlayerBonus = "Player_IdBonus_";
    public static string PlayerSteps = "Player_IdBonus_Step_";

    public static string MagazineMoney = "Magazine_Money";

    /// <summary>
    /// Per-level and per-stage results. For example, GetIntPref(LevelStageScore, 3, 1) reads
    /// "Level_Stage_Score__3_1".
    /// </summary>
    public static string LevelStageScore = "Level_Stage_Score_";
	public static string LevelStageDiff = "Level_Stage_Diff_";
	public static string LevelStageLifes = "Level_Stage_Lifes_";

    public static string NoAD = "NoAD";
    public static string CurAdvice = "CurAdvice";

    public static string IsUnrealUnlock = "IsUnrealUnlock";
    public static string IsShowUnrealUnlock = "IsShowUnrealUnlock";
    public static string IsShowRate = "IsShowRate";
    public static string LastDateVisit = "LastDateVisit";
    public static string DaysPlay = "DaysPlay";
    public static string RewardBonusDmg = "RewardBonusDmg";
    public static string RewardBonusMoney = "RewardBonusMoney";
    public static string NumSessions = "NumSessions";

    public static string TotalMoney = "TotalMoney";
    
    public static string NumWatchAD = "NumWatchAD";

    public static string IsShare = "IsShare";

    /// <summary>
    /// The key text differs from the field name, so values stored under any other key text are not
    /// read.
    /// </summary>
    public static string IsShowNewGame = "IsShowNewGameV2";

    public static string CounterShowAds = "CounterShowAds";

	public static string StringItemDonate = "StringItemDonate";

    /// <summary>
    /// Key of SaveOnlineController.allDataString, the prefs list that a cloud save carries.
    /// </summary>
    public static string AllData = "AllData";

    /// <summary>
    /// Есть ли сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static bool HasPref(string name)
    {
        // Only checks that the key exists, not its type. A key written with SetInt still counts as
        // present here.
        if (PlayerPrefs.HasKey(name))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Есть ли сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static bool HasPref(string name, int arg)
    {
        // Key form "name_arg", so the same name with a different arg is a separate entry.
        if (PlayerPrefs.HasKey(name + "_" + arg))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Есть ли сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static bool HasPref(string name, int arg1, int arg2)
    {
        // Key form "name_arg1_arg2". Argument order matters: (1,2) and (2,1) are different keys.
        if (PlayerPrefs.HasKey(name + "_" + arg1 + "_" + arg2))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Есть ли сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
   public static bool HasPref(string name,int arg1, int arg2, int arg3)
    {
        // Key form "name_arg1_arg2_arg3".
        if (PlayerPrefs.HasKey(name + "_" + arg1+"_"+arg2+"_"+arg3))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Получить string-сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static string GetStringPref(string name)
    {
        // A missing key returns the PlayerPrefs default instead of failing.
        return PlayerPrefs.GetString(name);
    }
    /// <summary>
    /// Получить int-сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static int GetIntPref(string name)
    {
        // Returns 0 when the key is missing, so 0 cannot be told apart from "never saved" without
        // HasPref.
        return PlayerPrefs.GetInt(name);
    }
    /// <summary>
    /// Получить string-сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static string GetStringPref(string name, int arg)
    {
        // Must build the same key as SetPref(name, arg, string) so the value can be read back.
        return PlayerPrefs.GetString(name+"_" + arg);
    }
    /// <summary>
    /// Получить int-сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
	public static int GetIntPref(string name,int arg)
    {
        // Same key form as the int setter with one arg.
        return PlayerPrefs.GetInt(name + "_" + arg);
    }
    /// <summary>
    /// Получить int-сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static int GetIntPref(string name, int arg1, int arg2)
    {
        // Same key form as SetPref(name, arg1, arg2, int).
        return PlayerPrefs.GetInt(name + "_" + arg1+"_"+arg2);
    }
    /// <summary>
    /// Получить int-сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static int GetIntPref(string name, int arg1, int arg2,int arg3)
    {
        // Same key form as SetPref(name, arg1, arg2, arg3, int).
        return PlayerPrefs.GetInt(name + "_" + arg1 + "_" + arg2+"_"+arg3);
    }
    /// <summary>
    /// Получить float-сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static float GetFloatPref(string name)
    {
        // Returns 0 when missing, and also when the key was stored as an int or a string.
        return PlayerPrefs.GetFloat(name);
    }
    /// <summary>
    /// Получить float-сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
  	public static float GetFloatPref(string name, int arg)
    {
        // Reading with a type other than the one written gives the default, not a converted value.
        return PlayerPrefs.GetFloat(name + "_" + arg);
    }
    /// <summary>
    /// Получить float-сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static float GetFloatPref(string name, int arg1, int arg2)
    {
        // Same key form as SetPref(name, arg1, arg2, float).
        return PlayerPrefs.GetFloat(name + "_" + arg1 + "_" + arg2);
    }
    /// <summary>
    /// Получить float-сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    public static float GetFloatPref(string name, int arg1, int arg2, int arg3)
    {
        // Same key form as SetPref(name, arg1, arg2, arg3, float).
        return PlayerPrefs.GetFloat(name + "_" + arg1 + "_" + arg2 + "_" + arg3);
    }

    /// <summary>
    /// Задать сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    /// /// <param name="value">Значение.</param> 
    public static void SetPref(string name, string value)
    {
        // Overwrites any earlier value under this key, whatever its type.
        PlayerPrefs.SetString(name, value);
        SaveOnlineController.Change(name, "s", value);
    }
    /// <summary>
    /// Задать сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    /// /// <param name="value">Значение.</param> 
    public static void SetPref(string name, int value)
    {
        // PlayerPrefs holds this in memory until it is saved to disk.
        PlayerPrefs.SetInt(name, value);
        SaveOnlineController.Change(name, "i", value.ToString());
    }
    /// <summary>
    /// Задать сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    /// /// <param name="value">Значение.</param> 
    public static void SetPref(string name, float value)
    {
        PlayerPrefs.SetFloat(name, value);
        SaveOnlineController.Change(name, "f", value.ToString("R"));
    }
    /// <summary>
    /// Задать сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    /// /// <param name="value">Значение.</param> 
    public static void SetPref(string name,int arg, string value)
    {
        // Key form "name_arg", matching GetStringPref(name, arg).
        string s = name + "_" + arg;


        PlayerPrefs.SetString(s, value);
        SaveOnlineController.Change(s, "s", value);
    }
    /// <summary>
    /// Задать сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    /// /// <param name="value">Значение.</param>   
    public static void SetPref(string name, int arg, int value)
    {
        // Key form "name_arg", matching GetIntPref(name, arg).
        string s = name + "_" + arg;

        PlayerPrefs.SetInt(s, value);
        SaveOnlineController.Change(s, "i", value.ToString());
    }
    /// <summary>
    /// Задать сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    /// /// <param name="value">Значение.</param> 
    public static void SetPref(string name, int arg, float value)
    {
        // Key form "name_arg", matching GetFloatPref(name, arg).
        string s = name + "_" + arg;
        PlayerPrefs.SetFloat(s, value);
        SaveOnlineController.Change(s, "f", value.ToString("R"));
    }
    /// <summary>
    /// Задать сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    /// /// <param name="value">Значение.</param> 
    public static void SetPref(string name, int arg1,int arg2, int value)
    {
        // Key form "name_arg1_arg2", matching GetIntPref(name, arg1, arg2).
        string s = name + "_" + arg1+"_"+arg2;
        PlayerPrefs.SetInt(s, value);
        SaveOnlineController.Change(s, "i", value.ToString());
    }
    /// <summary>
    /// Задать сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    /// /// <param name="value">Значение.</param> 
    public static void SetPref(string name, int arg1, int arg2,int arg3, int value)
    {
        // Key form "name_arg1_arg2_arg3".
        string s = name + "_" + arg1 + "_" + arg2+"_"+arg3;
        PlayerPrefs.SetInt(s, value);
        SaveOnlineController.Change(s, "i", value.ToString());
    }
    /// <summary>
    /// Задать сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    /// /// <param name="value">Значение.</param> 
    public static void SetPref(string name, int arg1, int arg2, float value)
    {
        // Reuses the two-arg key form, so an int and a float with the same name and args would
        // share one key.
        string s = name + "_" + arg1 + "_" + arg2;
        PlayerPrefs.SetFloat(s, value);
        SaveOnlineController.Change(s, "f", value.ToString("R"));
    }
    /// <summary>
    /// Задать сохранение по имени.
    /// </summary>
    /// <param name="name">Имя параметра.</param>
    /// /// <param name="value">Значение.</param> 
    public static void SetPref(string name, int arg1, int arg2, int arg3, float value)
    {
        // Reuses the three-arg key form, as the int setter does.
        string s = name + "_" + arg1 + "_" + arg2 + "_" + arg3;
        PlayerPrefs.SetFloat(s, value);
        SaveOnlineController.Change(s, "f", value.ToString("R"));
    }
    /// <summary>
    /// The list of changed prefs kept for the cloud save (SaveOnlineController).
    /// </summary>
    public static bool HasDataPref()
    {
        return PlayerPrefs.HasKey(AllData);
    }
    public static string GetDataPref()
    {
        return PlayerPrefs.GetString(AllData);
    }
    public static void SetDataPref()
    {
        PlayerPrefs.SetString(AllData, SaveOnlineController.allDataString);
    }
}
