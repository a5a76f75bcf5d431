/*
 * Ends a level when the player finds the head: it shows EndMenu, flashes every image in ImageList,
 * and after five seconds loads nextScene unless the current scene is Level07. Pressing R reloads
 * the current scene at any time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public CharacterMovement player;
    public string currentScene;
    public string nextScene;
    public GameObject EndMenu;

    private float x;
    public int flashSpeed;
    public int length;
    private float alpha;
    private bool inc;
    public List<Image> ImageList;
    [SerializeField] private bool loading;

    // Start is called before the first frame update
    void Start()
    {
        currentScene = SceneManager.GetActiveScene().name;
    }

    // Update is called once per frame
    void Update()
    {
        if(player.foundHead && !loading)
        {
            // Set before starting the coroutine so EndLevel starts once, not every frame.
            loading = true;
            EndMenu.SetActive(true);
            StartCoroutine(EndLevel());
        }

        if(Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(currentScene);
        }

        if (loading)
        {
            // x moves flashSpeed units per second, so one fade from 0 to length takes length /
            // flashSpeed seconds; with 10 and 5 that is two seconds.
            if (inc)
                x += flashSpeed * Time.deltaTime;
            else
                x -= flashSpeed * Time.deltaTime;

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

            alpha = x / length;
            foreach (Image image in ImageList)
            {
                image.color = new Color(1, 1, 1, alpha);
            }
        }
    }

    IEnumerator EndLevel()
    {
        yield return new WaitForSeconds(5);
        if(currentScene != "Level07")
            SceneManager.LoadScene(nextScene);
    }
}
