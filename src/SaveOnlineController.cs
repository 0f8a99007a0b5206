/*
 * Keeps a flat list of name, type code and value triples that mirrors game prefs, stores it as one
 * '|'-separated string, and syncs that string with a Google Play Games saved game named "Data".
 * ReadData and WriteData both open the saved game through ReadSavedGame, and CloudActionCallback
 * then reads its bytes. On the read branch, readBinaryCallback merges the cloud triples into the
 * list and writes them to prefs. On the write branch, WriteBinaryCallback commits the ASCII bytes
 * of allDataString. The static fields carry state across these asynchronous callbacks: CloudAction
 * picks the branch, currentGame keeps the opened game, and ISWAITMESSAGE decides whether status
 * lines are shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System.Text;

public class SaveOnlineController : MonoBehaviour
{

    /// <summary>
    /// Serialized form of allDataList, with every entry followed by '|'; for example,
    /// ["coins","i","5"] becomes "coins|i|5|".
    /// </summary>
    public static string allDataString;

    /// <summary>
    /// Every three entries form one record: the name at index i, its type code at i+1 and its value
    /// at i+2.
    /// </summary>
    public static List<string> allDataList = new List<string>();

    /// <summary>
    /// 0 makes CloudActionCallback take the read branch and 1 the write branch; it is set before
    /// the saved game is opened.
    /// </summary>
    public static byte CloudAction;

    /// <summary>
    /// Holds the metadata that CloudActionCallback received, so WriteBinaryCallback can commit to
    /// the same saved game.
    /// </summary>
    private static ISavedGameMetadata currentGame = null;


    /// <summary>
    /// DontDestroyOnLoad keeps this object across scene loads so the pause and quit handlers still
    /// run; the stored string is parsed and then serialized again.
    /// </summary>
    public void Init()
    {
        DontDestroyOnLoad(gameObject);
        allDataString = string.Empty;
        if (PrefManager.HasDataPref())
        {
            allDataString = PrefManager.GetDataPref() ;
            StringToList();
            ListToString();
        }
    }

    // Keeps the changes of this launch in prefs when the game goes to the background or quits.
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
            ListToString();
    }

    private void OnApplicationQuit()
    {
        ListToString();
    }

    /// <summary>
    /// IndexOf returns the first entry equal to name, and the two slots after it are overwritten;
    /// for example, Change("coins","i","7") on ["coins","i","5"] gives ["coins","i","7"].
    /// </summary>
    public static void Change(string name, string type, string value)
    {
        int index = allDataList.IndexOf(name);

        if (index >= 0)
        { 
            allDataList[index + 1] = type;
            allDataList[index + 2] = value;
        }
        else
        {
            allDataList.Add(name);
            allDataList.Add(type);
            allDataList.Add(value);
        }
    }

    /// <summary>
    /// Appends only when the name is absent; an existing entry keeps its type and value.
    /// </summary>
    public static void RememberExistInCloud(string name, string type, string value)
    {
        int index = allDataList.IndexOf(name);

        if (index == -1) {
            allDataList.Add(name);
            allDataList.Add(type);
            allDataList.Add(value);
        }

    }

    /// <summary>
    /// Merges into allDataList without clearing it: a name already there takes the read type and
    /// value, a new one is appended. Text after the last whole triple is dropped, and an empty
    /// string adds nothing.
    /// </summary>
    public static void StringToList()
    {
        string part = string.Empty;
        List<string> triple = new List<string>();

        // Each '|' closes a part, and every third part completes a triple for Change; for example,
        // "a|i|1|b|s|" calls Change("a","i","1") and leaves ["b","s"] pending.
        for (int i = 0; i < allDataString.Length; i++) {
            if (allDataString[i].Equals('|'))
            {
                triple.Add(part);
                part = string.Empty;
                if (triple.Count == 3)
                {
                    Change(triple[0], triple[1], triple[2]);
                    triple.Clear();
                }
                continue;
            }

            part += allDataString[i];
        }

    }
	
	
	/// <summary>
	/// Rebuilds the string from scratch; empty entries still get their '|', so ["a","s",""] becomes
	/// "a|s||" and keeps the triples aligned.
	/// </summary>
	public static void ListToString()
    {
        allDataString = string.Empty;
        for (int i = 0; i < allDataList.Count; i++)
        {
            for (int j = 0; j < allDataList[i].Length; j ++) 
            {
                allDataString += allDataList[i][j];
            }
            allDataString += '|';
        }
        PrefManager.SetDataPref();
    }

    /// <summary>
    /// Steps through the list three entries at a time; "i" values are parsed as int, "f" as float
    /// and "s" as string, and any other code is skipped. A value that fails to parse throws out of
    /// the loop.
    /// </summary>
    public static void LoadFromCloud()
    {
        for (int i = 0; i < allDataList.Count; i += 3) {

            if (allDataList[i + 1].Equals("i")) 
            {
                PrefManager.SetPref(allDataList[i], int.Parse(allDataList[i+2]));
            }

            if (allDataList[i + 1].Equals("f"))
            {
                PrefManager.SetPref(allDataList[i], float.Parse(allDataList[i+2]));
            }

            if (allDataList[i + 1].Equals("s"))
            {
                PrefManager.SetPref(allDataList[i], allDataList[i+2]);
            }
		}

    }

    public static void WriteData(bool isMessage)
    {
        ListToString();

        // Every later callback reads this flag to decide whether to touch the message text and
        // close the wait screen.
        ISWAITMESSAGE = isMessage;

        if (ISWAITMESSAGE)
            GameObject.Find("Message_Cloud_Text").GetComponent<Text>().text = String.Empty;

        currentGame = null;

        CloudAction = 1;

        ReadSavedGame("Data", CloudActionCallback);
    }
	

    public static void ReadData(bool isMessage)
    {
        // Persists the current local list before cloud entries are merged into it.
        ListToString();

        ISWAITMESSAGE = isMessage;

        if (ISWAITMESSAGE)
            GameObject.Find("Message_Cloud_Text").GetComponent<Text>().text = String.Empty;

        CloudAction = 0;

        ReadSavedGame("Data", CloudActionCallback);
    }


    /// <summary>
    /// Loads from the cache or the network; on a conflict, the copy with the longest playtime wins,
    /// and the callback receives the status and metadata.
    /// </summary>
    public static void ReadSavedGame(string filename, System.Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, callback);
    }

    /// <summary>
    /// Adds one minute to the stored playtime, so a game at 30 minutes is committed as 31, raising
    /// the value that UseLongestPlaytime compares.
    /// </summary>
    public static void WriteSavedGame(ISavedGameMetadata game, byte[] savedData, System.Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
    {
        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

        SavedGameMetadataUpdate updatedMetadata = builder
            .WithUpdatedPlayedTime(TimeSpan.FromMinutes(game.TotalTimePlayed.TotalMinutes + 1))
            .WithUpdatedDescription("Saved at: " + System.DateTime.Now)
            .Build();

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.CommitUpdate(game, updatedMetadata, savedData, callback);

        // Runs as soon as the commit is issued, whatever ISWAITMESSAGE holds, not in
        // WriteCallback.
        CloseWaitCloud();


    }

    public static void WriteCallback(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (ISWAITMESSAGE)
        {
            Text result = GameObject.Find("Message_Cloud_Text").GetComponent<Text>();
            result.text = result.text + "Saved Game Write: " + status.ToString() + Environment.NewLine;
        }
    }

    /// <summary>
    /// On the write branch, the binary read only checks access; the bytes committed come from
    /// allDataString, not from data.
    /// </summary>
    public static void WriteBinaryCallback(SavedGameRequestStatus status, byte[] data)
    {
        if (ISWAITMESSAGE)
        {
            Text result = GameObject.Find("Message_Cloud_Text").GetComponent<Text>();
            result.text = result.text + "Saved Game Binary Read: " + status.ToString() + Environment.NewLine;
        }

        if (status == SavedGameRequestStatus.Success)
        {
            WriteSavedGame(currentGame, convertDataToByte(data), WriteCallback);
        }
        else
        {
            if (ISWAITMESSAGE)
                CloseWaitCloud();
        }
    }

    /// <summary>
    /// Keeps the opened game and starts the binary read whose callback fits CloudAction.
    /// </summary>
    public static void CloudActionCallback(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (ISWAITMESSAGE)
        {
            Text result = GameObject.Find("Message_Cloud_Text").GetComponent<Text>();
            result.text = result.text + "Saved Game Read: " + status.ToString() + Environment.NewLine;
        }

        if (status == SavedGameRequestStatus.Success)
        {
            currentGame = game;

            if (CloudAction == 0)
            {
                PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, readBinaryCallback);
            }

            if (CloudAction == 1)
            {
                PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, WriteBinaryCallback);
            }
        }
        else
        {
            if (ISWAITMESSAGE)
                CloseWaitCloud();
        }
    }

    /// <summary>
    /// Merges the cloud data on success; a parse exception is reported as a "convert exception"
    /// line when messages are on.
    /// </summary>
    public static void readBinaryCallback(SavedGameRequestStatus status, byte[] data)
    {

        if (ISWAITMESSAGE)
        {
            Text result = GameObject.Find("Message_Cloud_Text").GetComponent<Text>();
            result.text = result.text + "Saved Game Binary Read: " + status.ToString() + Environment.NewLine;
        }

        if (status == SavedGameRequestStatus.Success)
        {
            try
            {
                convertByteToData(data);

                if (ISWAITMESSAGE)
                    CloseWaitCloud();

            }
            catch (Exception)
            {
                if (ISWAITMESSAGE) 
                {
                    Text result = GameObject.Find("Message_Cloud_Text").GetComponent<Text>();
                    result.text = result.text + "Saved Game Write: convert exception" + Environment.NewLine;
                    CloseWaitCloud();
                }
                   
            }

        }
        else
        {
            if (ISWAITMESSAGE)
                CloseWaitCloud();
        }
    }

    /// <summary>
    /// ASCII encoding turns any non-ASCII character into '?'.
    /// </summary>
    public static byte[] convertDataToByte(byte[] data)
    {
        return Encoding.ASCII.GetBytes(allDataString);
    }

    public static void convertByteToData(byte[] data)
    {
        allDataString = Encoding.ASCII.GetString(data);
        // Cloud triples replace the local ones of the same name.
        StringToList();
        LoadFromCloud();
    }

    /// <summary>
    /// Finds the scene object "Cloud" and calls CloseWaitStart on its cloud_menu_controller.
    /// </summary>
    public static void CloseWaitCloud()
    {
        GameObject.Find("Cloud").GetComponent<cloud_menu_controller>().CloseWaitStart();
    }

    /// <summary>
    /// When false, the callbacks neither write status text nor close the wait screen on failure.
    /// </summary>
    private static bool ISWAITMESSAGE;

}
