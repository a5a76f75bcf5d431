using UnityEngine;
using UnityEngine.SceneManagement;

public class LavaReuse : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Any entering collider must have a Locked component, or this throws; each entry delays
        // its reset by 20 x time frames more.
        other.GetComponent<Locked>().listnum += 20;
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
