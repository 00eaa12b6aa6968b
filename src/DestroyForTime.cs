using UnityEngine;

public class DestroyForTime : MonoBehaviour
{
    public float time;

    // Start is called before the first frame update
    void Start()
    {
        // Schedules removal time seconds after Start; zero removes it at the end of the frame.
        Destroy(gameObject, time);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
