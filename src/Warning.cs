using UnityEngine;

public class Warning : MonoBehaviour
{
    public GameObject Camera;
    private void OnTriggerStay(Collider other)
    {
        // Unlike LavaWarning, only the object named "Player" shows the warning, and it is set
        // again every frame they stay.
        if (other.name == "Player")
        {
            Camera.GetComponent<AlphaChange>().Show = true;
        }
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
