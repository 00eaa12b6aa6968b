using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏结束处理方法
/// </summary>
public class GameOver : MonoBehaviour
{
    public GameObject panel;
    
    // Start is called before the first frame update
    void Start()
    {
        panel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 游戏结束触发的方法
    /// </summary>
    public void Game_Over()
    {
        // Zero time scale freezes physics and time-based motion while UI buttons still respond.
        Time.timeScale = 0;
        panel.SetActive(true);
    }
    
    /// <summary>
    /// 重新开始按钮触发的方法
    /// </summary>
    public void Restart()
    {
        // A scene load does not reset the time scale, so it is restored here.
        SceneManager.LoadScene(0);
        Time.timeScale = 1;
    }
}
