using UnityEngine;

public class BeltChange : MonoBehaviour
{
    public GameObject BeltMove;
    private bool used;
    private void OnTriggerEnter(Collider other)
    {
        // Flips the belt only on the first entry of any collider, so it reverses once per scene
        // load.
        if (!used)
        {
            BeltMove.GetComponent<BeltMove>().Direction = !BeltMove.GetComponent<BeltMove>().Direction;
            used = true;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        used = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
