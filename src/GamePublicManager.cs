using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scene loads on the object "GamePublicManager" of the boot scene. Carries the board
/// run's results to the battle scene.
/// </summary>
public class GamePublicManager : MonoBehaviour
{
    public int hp;
    public int upgrade;
    public int level;
    public int sacrifice;
    public int boss_hp;
    public bool adReward;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // 부팅이 끝나면 메인 화면(빌드 인덱스 1)으로
    void Start()
    {
        SceneManager.LoadScene(1);
    }
}
