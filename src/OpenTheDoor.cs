/*
 * Opens a pair of doors once anything enters the trigger: each door eases along z towards a point
 * movelength away, the left one towards negative z and the right towards positive z.
 */
using UnityEngine;

public class OpenTheDoor : MonoBehaviour
{
    public GameObject LeftDoor;
    public GameObject RightDoor;
    private Vector3 LeftDes;
    private Vector3 RightDes;
    public float movelength;
    public float speed;
    private bool move;

    private void OnTriggerEnter(Collider other)
    {
        move = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        move = false;
        LeftDes = LeftDoor.transform.position + new Vector3(0,0,-movelength);
        RightDes = RightDoor.transform.position + new Vector3(0, 0, movelength);
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            DoorMove();

        }
    }

    private void DoorMove()
    {
        // Each frame covers the fraction speed of the remaining gap, so with speed 0.1 a gap of 2
        // becomes 1.8, then 1.62.
        LeftDoor.transform.position += new Vector3(0, 0, -(LeftDoor.transform.position.z - LeftDes.z) * speed);
        RightDoor.transform.position += new Vector3(0, 0, -(RightDoor.transform.position.z - RightDes.z) * speed);
    }
}
