/*
 * Opens a pair of doors once anything enters the trigger: each door eases along x towards a point
 * movelength away, the left one towards positive x and the right towards negative x.
 */
using UnityEngine;

public class OpenTheDoorx : MonoBehaviour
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
        LeftDes = LeftDoor.transform.position + new Vector3(movelength, 0, 0);
        RightDes = RightDoor.transform.position + new Vector3(-movelength, 0, 0);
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
        // The step shrinks as the door nears its target, so for speed between 0 and 1 it slows
        // down and approaches without overshooting.
        LeftDoor.transform.position += new Vector3(-(LeftDoor.transform.position.x - LeftDes.x) * speed, 0, 0);
        RightDoor.transform.position += new Vector3(-(RightDoor.transform.position.x - RightDes.x) * speed, 0, 0);
    }
}
