using UnityEngine;

public class ConveyDirection : MonoBehaviour
{
    public GameObject Head;
    public bool locked;

    private void OnTriggerEnter(Collider other)
    {
        // Only the object named "Player" flips the head's direction, and only once.
        if(!locked && other.name == "Player")
        {
            Head.GetComponent<Conveying>().right = !Head.GetComponent<Conveying>().right;
            locked = true;
        }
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
