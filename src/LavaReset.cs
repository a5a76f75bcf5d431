using UnityEngine;
using UnityEngine.SceneManagement;

public class LavaReset : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Any collider loads Level06 by name, whatever scene this is in.
        SceneManager.LoadScene("Level06");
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
