using UnityEngine;

public class BeltMove : MonoBehaviour
{
    public bool Direction;
    public float speed;
    /// <summary>
    /// Pushes every collider inside the trigger, not just the player.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        // Moves by speed per physics step with no delta time, along world Z only.
        if (Direction)
            other.transform.position += new Vector3(0, 0, -speed);
        else
            other.transform.position += new Vector3(0, 0, speed);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
