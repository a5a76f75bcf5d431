using UnityEngine;

public class FollowTheHead : MonoBehaviour
{
    public GameObject Head;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies world position only, not rotation.
        transform.position = Head.transform.position;
    }
}
