using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏开始处理方法
/// </summary>
public class GameStart : MonoBehaviour
{
    public GameObject panel;
    
    // Start is called before the first frame update
    void Start()
    {
        // Play stays paused until Game_Start runs, but Update methods still read input.
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /// <summary>
    /// 游戏开始处理方法
    /// </summary>
    public void Game_Start()
    {
        // Hides the start panel and restores normal time so play resumes.
        panel.SetActive(false);
        Time.timeScale = 1;
    }
}
