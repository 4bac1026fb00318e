/*
 * Holds the player's persistent game data and keeps the coin label in step with it. On Awake the
 * component registers itself with Collector, then loads the main XML file from persistentDataPath,
 * falls back to the backup file, and finally to fresh defaults. Spending coins changes only the
 * in-memory data and the label; nothing reaches disk until a caller runs the save or backup
 * method, each of which rewrites its own file with the whole current state.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class StoreWeapon
{
    public string name;
    public bool isLocked;
    public bool isPurchased;
}

[Serializable]
public class GameData
{
    public int coins;
    public StoreWeapon[] weapon = new StoreWeapon[0];
    public int highscore;
    public int rank;
}

public class Game : MonoBehaviour
{
    private const string saveFileName = "gamedata.xml";
    private const string backupFileName = "gamedata_backup.xml";

    public GameData gameData;
    public int amountOfCoinsForVideo = 20;
    public TextMesh coinsText;

    //-----------------------------------------
    // Monobehaviour's Methods
    //-----------------------------------------
    void Awake()
    {
        Collector.GameComponent = this;
        // A missing or unreadable main file yields null, so the backup is tried; if that also
        // fails, a new GameData starts with zero coins and an empty weapon array.
        gameData = GameData_Load(saveFileName) ?? GameData_Load(backupFileName) ?? new GameData();
        Refresh_Coins_UI();
    }

    //-------------------------------
    // Public methods
    //-------------------------------
    public void GameData_Spend_Coins(int coins)
    {
        // The balance is not checked here; callers decide whether a price is affordable, e.g. a
        // 40-coin purchase from 100 leaves 60.
        gameData.coins -= coins;
        Refresh_Coins_UI();
    }

    public void GameData_SaveGameData()
    {
        GameData_Write(saveFileName);
    }

    public void GameData_BackupGameData()
    {
        GameData_Write(backupFileName);
    }

    public void Refresh_Coins_UI()
    {
        coinsText.text = gameData.coins.ToString();
    }

    //-------------------------------
    // Internal
    //-------------------------------
    private GameData GameData_Load(string fileName)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        // Returning null instead of throwing lets the fallback chain in Awake move on to the next
        // source.
        if (!File.Exists(path))
        {
            return null;
        }

        try
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (GameData)new XmlSerializer(typeof(GameData)).Deserialize(stream);
            }
        }
        catch (InvalidOperationException)
        {
            return null;
        }
    }

    private void GameData_Write(string fileName)
    {
        // File.Create truncates an existing file, so each write replaces the previous save
        // entirely.
        using (FileStream stream = File.Create(Path.Combine(Application.persistentDataPath, fileName)))
        {
            new XmlSerializer(typeof(GameData)).Serialize(stream, gameData);
        }
    }
}
