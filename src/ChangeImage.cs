using UnityEngine;

/// <summary>
/// Trigger that picks the credit screen shown by ImageChange on camera1.
/// </summary>
public class ChangeImage : MonoBehaviour
{
    public GameObject camera1;
    public int now1;

    private void OnTriggerEnter(Collider other)
    {
        // Sets which credit image ImageChange on camera1 fades; any collider entering this trigger
        // switches it.
        camera1.GetComponent<ImageChange>().now = now1;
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
