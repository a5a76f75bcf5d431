using System.Collections.Generic;
using UnityEngine;

public class HeadController : MonoBehaviour
{
    public CharacterMovement player;

    public List<Transform> parents;

    public float rotateSpeed;
    public float moveSpeed;

    public Transform finalTarget;

    private int Step;
    // Start is called before the first frame update
    void Start()
    {
 
    }

    // Update is called once per frame
    void Update()
    {
        if (player.foundHead)
        {
            // Straightens the head first; it only moves to the next parent once fully straight.
            transform.localRotation = Quaternion.RotateTowards(transform.localRotation, Quaternion.Euler(0, 0, 0), rotateSpeed * Time.deltaTime);

            if (transform.localRotation == Quaternion.Euler(0, 0, 0) && Step < parents.Count)
            {
                // Re-parents the head to each waypoint in turn and moves it onto that waypoint, the
                // origin of its new space.
                transform.SetParent(parents[Step]);
                transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, Vector3.zero, moveSpeed * Time.deltaTime);
                if (this.transform.localPosition == Vector3.zero)
                {
                    Step++;
                }

            }

            // After the last waypoint the head keeps turning to face finalTarget each frame.
            if(Step == parents.Count && finalTarget != null)
            {
                Quaternion newRotation = Quaternion.LookRotation(finalTarget.position - this.transform.position);
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, newRotation, 10 * Time.deltaTime);
            }
        }
        
    }
}
