using UnityEngine;

public class Conveying : MonoBehaviour
{
    public float speed;
    public bool right;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Moves speed per fixed step along world X; there is no end point here.
        if (right)
            gameObject.transform.position += new Vector3(speed,0,0);
        else
            gameObject.transform.position += new Vector3(-speed, 0, 0);
    }
}
