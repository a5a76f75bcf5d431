using UnityEngine;

public class DestroyDoor : MonoBehaviour
{
    public GameObject Door;

    private void OnTriggerEnter(Collider other)
    {
        // Any collider entering removes the door; later entries are harmless once it is gone.
        Destroy(Door);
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
