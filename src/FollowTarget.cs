/*
 * Keeps the camera on the two players' midpoint and zooms its orthographic size out as they move
 * apart.
 */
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
        // Offset from the starting midpoint, so later frames keep the same framing; both players
        // must be set here.
        offset = transform.position - (player1.position + player2.position) / 2;
        camera = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player1 == null || player2 == null) return;

        transform.position = (player1.position + player2.position) / 2 + offset;

        // 摄像机的视野
        float gapZ = Mathf.Abs((player1.position - player2.position).z);
        float gapX = Mathf.Abs((player1.position - player2.position).x);
        float sizeX = 10;
        float sizeZ = 10;
        if (gapX >= 30)
        {
            // Size grows past 10 only beyond a 30 unit X gap, e.g. a gap of 45 gives 15.
            sizeX = gapX / 30f * 10;
        }
        if(gapZ >= 15)
        {
            // Z uses a 15 unit threshold, so a gap of 30 gives 20.
            sizeZ = gapZ / 15 * 10;
        }
        // The larger of the two axis sizes wins; below both thresholds the size resets to 10.
        if (sizeX > 10 || sizeZ > 10)
        {
            if (sizeX > sizeZ)
            {
                camera.orthographicSize = sizeX;
            }
            else
            {
                camera.orthographicSize = sizeZ;
            }            
        }
        else
        {
            camera.orthographicSize = 10;
        }

        
    }
}
