using UnityEngine;

/// <summary>
/// 坦克移动控制器
/// </summary>
public class TankMovement : MonoBehaviour
{
    // 试着在界面修改数据
    // public不仅仅能设置初始数值，也可以在界面修改数据

    // 运用向前移动向量：transform.forward
    public float speed;
    // 角速度
    public float angularSpeed;
    // 坦克的序列号
    public float number;
    // 音频剪辑（坦克空闲时产生的声音）
    public AudioClip idleSound;
    // 音频剪辑（坦克移动时产生的声音）
    public AudioClip drivingSound;
    // 音频源
    private AudioSource audioSource;
    // 刚体
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        // 获取音频源
        audioSource = GetComponent<AudioSource>();
        // 获取刚体
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {

        // 获得横轴，纵轴输入
        float horizontal = Input.GetAxis("HorizontalPlayer" + number);
        // Axis names come from number, such as "VerticalPlayer1", and must exist in the Input
        // Manager. Velocity is overwritten every frame, so movement comes only from input.
        float vertical = Input.GetAxis("VerticalPlayer" + number);
        // 移动（数学)
        rb.velocity = transform.forward * vertical * speed;
        // 角速度
        rb.angularVelocity = transform.up * horizontal * angularSpeed;

        // 如果有横轴，纵轴上的移动
        if (Mathf.Abs(horizontal) > 0.1 || Mathf.Abs(vertical) > 0.1)
        {
            // 改变音频的剪辑
            audioSource.clip = drivingSound;

            // The clip is reassigned every frame, and this check stops playback from restarting
            // each frame.
            if (!audioSource.isPlaying)
            {
                // 播放音频
                audioSource.Play();
            }
        }
        else
        {
            // 改变音频的剪辑
            audioSource.clip = idleSound;

            // The idle branch uses the same guard, so the idle sound loops without restarting each
            // frame.
            if (!audioSource.isPlaying)
            {
                // 播放音频
                audioSource.Play();
            }
        }
    }
}
