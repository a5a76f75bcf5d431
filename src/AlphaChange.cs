/*
 * Pulses two white UI images by bouncing an integer counter between 0 and length, one step per
 * physics tick, and using that fraction as alpha while Show is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaChange : MonoBehaviour
{
    public bool Show;
    private int x;
    public int length;
    private float alpha;
    private bool inc;
    public Image image;
    public Image image2;
    // Start is called before the first frame update
    void Start()
    {
        x = 0;
    }

    void FixedUpdate()
    {
        if (inc)
            x++;
        else
            x--;

        if (x > length)
        {
            x = length;
            inc = false;
        }

        if (x < 0)
        {
            x = 0;
            inc = true;
        }

        // The cast is needed: with length 10 and x 4, alpha is 0.4.
        if (Show)
            alpha = (float)x / length;
        else
            alpha = 0;

        image.color = new Color(1, 1, 1, alpha);

        image2.color = new Color(1, 1, 1, alpha);
    }
}
