using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 坦克装甲装置
/// </summary>
public class TankHealth : MonoBehaviour
{
    //可视化进度条
    //Slider
    // value 0-1 百分比
    // OnValueChanged 可以绑定方法
    public Slider hpSlider;
    //预制体（爆炸粒子）
    public GameObject tankExplosionPrefab;
    //音频素材（爆炸声音）
    public AudioClip tankExplosionSound;
    //游戏结束脚本
    public GameOver gameOver;

    //血条
    public int hp = 100;
    //得到的总血量
    private int hpTotal;

    // Start is called before the first frame update
    void Start()
    {
        // The starting hp becomes the maximum, so the slider shows hp / hpTotal. For example, 70 /
        // 100 gives 0.7.
        hpTotal = hp;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 收到对方的消息"TakeDamage"后产生de方法
    /// </summary>
    private void TakeDamage()
    {
        // 血多时
        if(hp > 0)
        {
            // The integer Random.Range excludes its maximum, so each hit removes 10 to 19. hp can
            // go below zero, which is why the block below sets the slider to 0.
            hp = hp - Random.Range(10, 20);
            // 更新进度条
            hpSlider.value = (float)hp / hpTotal; 
        }
        

        // 血少时
        if(hp <= 0)
        {
            // 更新进度条
            hpSlider.value = 0f;
            // 相机位置播放声音
            AudioSource.PlayClipAtPoint(tankExplosionSound, Camera.main.transform.position, 1f);
            // 产生爆炸预制体的实例
            Instantiate(tankExplosionPrefab, transform.position + Vector3.up, transform.rotation);
            // 消除自己
            Destroy(gameObject);
            //显示游戏结束UI
            gameOver.Game_Over();
        }
    }
}
