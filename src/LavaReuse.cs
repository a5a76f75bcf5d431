using UnityEngine;
using UnityEngine.SceneManagement;

public class LavaReuse : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Only an entering collider with a Locked component is affected; each entry delays its reset
        // by 20 x time frames more.
        Locked locked = other.GetComponent<Locked>();
        if (locked != null)
            locked.listnum += 20;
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
