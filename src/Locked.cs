using UnityEngine;

public class Locked : MonoBehaviour
{
    public float time;
    public int listnum;
    private int counter;
    public GameObject Pos;
    // Start is called before the first frame update
    void Start()
    {
        counter = 0;
    }

    // Update is called once per frame
    void Update()
    {
        counter++;
        // Match on frame count, rounded to a whole frame: a time of 0.5 and listnum 20 resets at
        // frame 10. If counter has already passed the new value, the reset never happens.
        if (counter == Mathf.RoundToInt(listnum * time))
        {
            this.gameObject.transform.position = Pos.transform.position;
        }
        
    }
}
