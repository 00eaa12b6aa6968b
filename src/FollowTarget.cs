using UnityEngine;

/// <summary>
/// 相机跟随
/// </summary>
public class FollowTarget : MonoBehaviour
{
    public Transform player1;
    public Transform player2;

    private Vector3 offset;
    private Camera camera;

    // Start is called before the first frame update
    void Start()
    {
        // The offset is taken once from the starting midpoint, so both players must be assigned
        // before Start.
        offset = transform.position - (player1.position + player2.position) / 2;
        camera = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed tank compares equal to null, so the camera stops moving after game over.
        if (player1 == null || player2 == null) return;

        transform.position = (player1.position + player2.position) / 2 + offset;

        // 摄像机的视野
        float x = Mathf.Abs((player1.position - player2.position).z);
        float y = Mathf.Abs((player1.position - player2.position).x);
        float size1 = 10;
        float size2 = 10;
        // Zoom grows linearly past each threshold. For example, an x gap of 45 gives size 15, and
        // a z gap of 30 gives size 20.
        if (y >= 30)
        {
            size1 = y / 30f * 10;
        }
        if(x >= 15)
        {
            size2 = x / 15 * 10;
        }
        // The larger size wins, and the size never drops below 10.
        if (size1 > 10 || size2 > 10)
        {
            if (size1 > size2)
            {
                camera.orthographicSize = size1;
            }
            else
            {
                camera.orthographicSize = size2;
            }            
        }
        else
        {
            camera.orthographicSize = 10;
        }

        
    }
}
