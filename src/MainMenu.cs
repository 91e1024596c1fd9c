using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main screen, scene 1; its start button opens the board, scene 2.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public void GameStart()
    {
        SceneManager.LoadScene(2);
    }
}
