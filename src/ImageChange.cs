/*
 * Shows one of six credit images at a time, chosen by now, which ChangeImage triggers set. A float
 * counter bounces between 0 and length by one per frame, and its fraction is the alpha of the
 * chosen image while the other five are hidden. The sixth image is shown at full opacity instead
 * of pulsing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageChange : MonoBehaviour
{
    private float x;
    private float alpha;
    public Image programmer;
    public Image leveldesigner;
    public Image artist;
    public Image bgm;
    public Image assets;
    public Image final;
    private bool inc;
    public int length;

    public int now;

    void Start()
    {
        // Starts on the first image; any value outside 1 to 6 leaves the colours as they were last
        // set.
        now = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (inc)
            x++;
        else
            x--;

        // Clamping and reversing makes the counter ping-pong: on the first frame x drops to -1, is
        // clamped to 0 and starts rising, then with length 60 it rises for 60 frames and falls for
        // 60.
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

        // x is a float, so this divides as floats: x 30 over length 60 gives 0.5.
        alpha = x / length;

        if(now == 1)
        {
            programmer.color = new Color(1, 1, 1, alpha);
            leveldesigner.color = new Color(1, 1, 1, 0);
            artist.color = new Color(1, 1, 1, 0);
            bgm.color = new Color(1, 1, 1, 0);
            assets.color = new Color(1, 1, 1, 0);
            final.color = new Color(1, 1, 1, 0);
        }

        if (now == 2)
        {
            programmer.color = new Color(1, 1, 1, 0);
            leveldesigner.color = new Color(1, 1, 1, alpha);
            artist.color = new Color(1, 1, 1, 0);
            bgm.color = new Color(1, 1, 1, 0);
            assets.color = new Color(1, 1, 1, 0);
            final.color = new Color(1, 1, 1, 0);
        }

        if (now == 3)
        {
            programmer.color = new Color(1, 1, 1, 0);
            leveldesigner.color = new Color(1, 1, 1, 0);
            artist.color = new Color(1, 1, 1, alpha);
            bgm.color = new Color(1, 1, 1, 0);
            assets.color = new Color(1, 1, 1, 0);
            final.color = new Color(1, 1, 1, 0);
        }

        if (now == 4)
        {
            programmer.color = new Color(1, 1, 1, 0);
            leveldesigner.color = new Color(1, 1, 1, 0);
            artist.color = new Color(1, 1, 1, 0);
            bgm.color = new Color(1, 1, 1, alpha);
            assets.color = new Color(1, 1, 1, 0);
            final.color = new Color(1, 1, 1, 0);
        }

        if (now == 5)
        {
            programmer.color = new Color(1, 1, 1, 0);
            leveldesigner.color = new Color(1, 1, 1, 0);
            artist.color = new Color(1, 1, 1, 0);
            bgm.color = new Color(1, 1, 1, 0);
            assets.color = new Color(1, 1, 1, alpha);
            final.color = new Color(1, 1, 1, 0);
        }

        if (now == 6)
        {
            programmer.color = new Color(1, 1, 1, 0);
            leveldesigner.color = new Color(1, 1, 1, 0);
            artist.color = new Color(1, 1, 1, 0);
            bgm.color = new Color(1, 1, 1, 0);
            assets.color = new Color(1, 1, 1, 0);
            // Full opacity rather than alpha, so the last image stays steadily visible.
            final.color = new Color(1, 1, 1, 1);
        }

    }

}
