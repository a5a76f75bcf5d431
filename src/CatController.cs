/*
 * Walks the object back and forth along the child transforms of destination, resting and facing
 * restTarget at each end, and turning to face the player whenever the player is within
 * minDistance. Step indexes the waypoints, and any out-of-range value means rest. The Rest
 * coroutine flips tripCompleted and steps Step back into range, and the rest flag keeps it from
 * being started again while one is waiting. Nothing moves once player.foundHead is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CatController : MonoBehaviour
{
    public Transform destination;
    public CharacterMovement player;
    public Transform restTarget;
    public float restTime;
    public float minDistance;
    public float moveSpeed;
    public float rotateSpeed;

    private List<Transform> destinationList;
    private int Step;
    [SerializeField] private bool tripCompleted;
    private bool rest;


    // Start is called before the first frame update
    void Start()
    {
        destinationList = new List<Transform>();
        for (int i = 0; i < destination.childCount; i++)
        {
            destinationList.Add(destination.transform.GetChild(i).gameObject.transform);
        }

        // Starting past the end puts the cat straight into a rest, after which Step becomes
        // Count-1 and the return trip runs down to 0.
        Step = destinationList.Count;
    }

    // Update is called once per frame
    void Update()
    {
        if(!player.foundHead)
        {
            if (Vector3.Distance(this.transform.position, player.gameObject.transform.position) <= minDistance)
            {
                Quaternion newRotation = Quaternion.LookRotation(player.gameObject.transform.position - this.transform.position);
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, newRotation, rotateSpeed * Time.deltaTime);
            }
            else
            {
                if (Step >= 0 && Step < destinationList.Count)
                {
                    Quaternion newRotation = Quaternion.LookRotation(destinationList[Step].transform.position - this.transform.position);
                    this.transform.rotation = Quaternion.Lerp(this.transform.rotation, newRotation, rotateSpeed * Time.deltaTime);
                    this.transform.position = Vector3.MoveTowards(this.transform.position, destinationList[Step].position, moveSpeed * Time.deltaTime);
                    // Exact equality holds because MoveTowards lands on the target once the
                    // remaining distance fits in one step.
                    if (this.transform.position == destinationList[Step].position)
                    {
                        Step += tripCompleted ? -1 : 1;
                    }
                }
                else
                {
                    Quaternion newRotation = Quaternion.LookRotation(restTarget.position - this.transform.position);
                    this.transform.rotation = Quaternion.Lerp(this.transform.rotation, newRotation, rotateSpeed * Time.deltaTime);
                    if (!rest)
                    {
                        StartCoroutine(Rest(restTime));
                        rest = true;
                    }
                }
            }
        }
    }

    IEnumerator Rest(float time)
    {
        yield return new WaitForSeconds(time);
        tripCompleted = !tripCompleted;
        // With three waypoints, Step is -1 after the return trip; tripCompleted becomes false, so
        // Step becomes 0.
        Step += tripCompleted ? -1 : 1;
        rest = false;
    }
}
