using UnityEngine;

/// <summary>
/// 坦克发射控制器
/// </summary>
public class TankAttack : MonoBehaviour
{
    //发射键
    public KeyCode fireKey = KeyCode.Space;
    //炮弹速度
    public float shellSpeed = 15;
    //炮弹预制体
    public GameObject ShellPrefab;
    //音频剪辑（坦克发射时音效）
    public AudioClip shotSound;

    //炮口
    private Transform firePosition;

    // Start is called before the first frame update
    void Start()
    {
        //找到当前物体（坦克预制体）下的炮口（FirePosition）
        firePosition = transform.Find("FirePosition");
    }

    // Update is called once per frame
    void Update()
    {
        // 按下发射键
        if (Input.GetKeyDown(fireKey))
        {
            // 产生预制体,位置，旋转
            var go = Instantiate(ShellPrefab, firePosition.position, firePosition.rotation);
            // 获得随机的误差向量
            Vector3 offsetDirection = new Vector3(0, 0, Random.Range(0, 0.20f));
            // 初始方向 = go.transform.forward 炮口的初始方向
            // 方向 * 速度
            go.GetComponent<Rigidbody>().velocity = (go.transform.forward + offsetDirection) * shellSpeed;
            //摄像机位置播放音频
            AudioSource.PlayClipAtPoint(shotSound, Camera.main.transform.position, 1f);
        }
        
    }
}
