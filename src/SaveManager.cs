using System.IO;
using UnityEngine;

[System.Serializable]
public class SaveState
{
    public int highScore;
    public int accumulatedScore;
    public int win;
}

/// <summary>
/// Beside GamePublicManager. The state is read from a JSON file under persistentDataPath when the
/// game starts and written back by Save.
/// </summary>
public class SaveManager : MonoBehaviour
{
    public SaveState state = new SaveState();
    private string path;

    void Awake()
    {
        path = Path.Combine(Application.persistentDataPath, "save.json");
        if (File.Exists(path))
        {
            state = JsonUtility.FromJson<SaveState>(File.ReadAllText(path));
        }
    }

    public void Save()
    {
        File.WriteAllText(path, JsonUtility.ToJson(state));
    }
}
