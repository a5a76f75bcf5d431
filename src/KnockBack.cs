using UnityEngine;

public class KnockBack : MonoBehaviour
{
    public CharacterController player;
    private Vector3 impact = Vector3.zero;
    public float force;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void AddImpact(Vector3 dir, float force)
    {
        // Upward reflection only matters for a push that points down; the knock is always along
        // this object's right.
        dir.Normalize();
        if (dir.y < 0)
        {
            dir.y = -dir.y; // reflect down force on the ground
        }
        impact += dir.normalized * force;
    }

    // Update is called once per frame
    void Update()
    {
        // Below 0.2 the push is dropped, and the Lerp keeps shrinking it each frame.
        if (impact.magnitude > 0.2)
            player.Move(impact * Time.deltaTime);
        impact = Vector3.Lerp(impact, Vector3.zero, 5 * Time.deltaTime);
    }

    /// <summary>
    /// The knock only fires for the object named "Player".
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.name == "Player")
        {
            Debug.Log("你死了！");
            AddImpact(this.transform.right, force);
        }
    }
}
