using UnityEngine;

/// <summary>
/// 炮弹Prefab控制器
/// </summary>
public class ShellController : MonoBehaviour
{
    //预设体(预制体)（粒子效果）
    public GameObject shellExplosionPrefab;
    //音频剪辑（炮弹爆炸音效）
    public AudioClip shellExplosionSound;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 处理接触的方法
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // 相机位置播放炮弹爆炸声音
        AudioSource.PlayClipAtPoint(shellExplosionSound, Camera.main.transform.position, 1f);
        // 在位置,旋转上生成爆炸的物体
        Instantiate(shellExplosionPrefab, transform.position, transform.rotation);
        // 销毁自己
        Destroy(gameObject);

        // 如果接触到了tag为Player
        if(other.tag == "Player")
        {
            // 发送TakeDamage给对方
            other.SendMessage("TakeDamage");
        }

    }
}
