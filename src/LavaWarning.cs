using UnityEngine;
using UnityEngine.UI;

public class LavaWarning : MonoBehaviour
{
    public GameObject Camera;
    private void OnTriggerEnter(Collider other)
    {
        // Any collider entering starts the warning flash, and nothing here turns it off.
        Camera.GetComponent<AlphaChange>().Show = true;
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
