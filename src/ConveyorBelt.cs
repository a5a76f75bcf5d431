using System.Collections.Generic;
using UnityEngine;

public class ConveyorBelt : MonoBehaviour
{
    public float speed;
    public Vector3 direction;

    public List<GameObject> onBelt;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < onBelt.Count; i++)
        {
            // Sets velocity rather than adding force; the physics step applies it over time.
            onBelt[i].GetComponent<Rigidbody>().velocity = speed * direction;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Every colliding object must have a Rigidbody, or the loop above throws.
        onBelt.Add(collision.gameObject);
    }

    private void OnCollisionExit(Collision collision)
    {
        onBelt.Remove(collision.gameObject);
    }
}
