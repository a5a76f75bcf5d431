// Plays the host's part for one level, as its scene would: creates the objects, sets their
// fields, holds the Vertical axis, sends the contact Unity's physics would send, and runs frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Parents the object first, so position is taken as a world position and turned into a local
    /// one. Neck, placed at (0, 1, 0) under the player at the origin, keeps local (0, 1, 0) and
    /// moves with the player.
    /// </summary>
    static GameObject Spawn(string name, Vector3 position, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.transform.position = position;
        return gameObject;
    }

    static void Main()
    {
        // Loaded before any object is made. Each new GameObject registers itself with the scene,
        // and a scene load leaves the objects made before it destroyed, as the reload test shows.
        SceneManager.LoadScene("Level01");

        GameObject ground = Spawn("Ground", new Vector3(0, -0.5f, 0));
        ground.layer = 8;
        ground.AddComponent<Collider>().size = new Vector3(100, 1, 100);

        GameObject playerObject = Spawn("Player", Vector3.zero);
        playerObject.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        CharacterMovement player = playerObject.AddComponent<CharacterMovement>();
        player.controller = playerObject.AddComponent<CharacterController>();
        playerObject.AddComponent<Rigidbody>();
        player.animator = playerObject.AddComponent<Animator>();
        player.groundcheck = Spawn("GroundCheck", Vector3.zero, playerObject.transform).transform;
        // Bit 8 (1 << 8 = 256) matches the ground's layer 8; without that bit the ground check
        // would not hold the player down.
        player.groundMask = new LayerMask { value = 1 << 8 };

        // The head sits on the player's path. Holding Vertical at 1 walks the player along +z at 6
        // units a second, so it comes within 1 unit of the head a little under five seconds in.
        GameObject head = Spawn("Head", new Vector3(0, 0.5f, 30));
        head.transform.rotation = Quaternion.Euler(0, 0, 90);
        head.AddComponent<Collider>().isTrigger = true;
        HeadController headController = head.AddComponent<HeadController>();
        headController.player = player;
        headController.parents = new List<Transform> { Spawn("Neck", new Vector3(0, 1, 0), playerObject.transform).transform };
        headController.rotateSpeed = 90;
        headController.moveSpeed = 2;
        headController.finalTarget = Spawn("Exit", new Vector3(10, 2, 40)).transform;
        Spawn("Camera", Vector3.zero).AddComponent<FollowTheHead>().Head = head;

        GameObject path = Spawn("CatPath", Vector3.zero);
        Spawn("Waypoint1", new Vector3(5, 0, 8), path.transform);
        Spawn("Waypoint2", new Vector3(8, 0, 8), path.transform);
        Spawn("Waypoint3", new Vector3(8, 0, 5), path.transform);
        CatController cat = Spawn("Cat", new Vector3(8, 0, 5)).AddComponent<CatController>();
        cat.player = player;
        cat.destination = path.transform;
        cat.restTarget = Spawn("CatBowl", new Vector3(12, 0, 5)).transform;
        cat.restTime = 1;
        cat.minDistance = 2;
        cat.moveSpeed = 3;
        cat.rotateSpeed = 5;

        GameObject endMenu = Spawn("EndMenu", Vector3.zero);
        endMenu.SetActive(false);
        Image flash = Spawn("Flash", Vector3.zero, endMenu.transform).AddComponent<Image>();
        GameManager gameManager = Spawn("GameManager", Vector3.zero).AddComponent<GameManager>();
        gameManager.player = player;
        gameManager.nextScene = "Level02";
        gameManager.EndMenu = endMenu;
        gameManager.ImageList = new List<Image> { flash };
        gameManager.flashSpeed = 60;
        gameManager.length = 40;

        Input.axes["Vertical"] = 1;
        bool touched = false;
        // At most 1000 frames of 1/50 s, which is 20 seconds. The loop stops early once
        // GameManager loads Level02 after the end flash.
        for (int frame = 1; frame <= 1000 && SceneManager.GetActiveScene().name == "Level01"; frame++)
        {
            // Sends the trigger contact the physics engine would report, with the head's own
            // Collider as the argument; touched keeps it to one send.
            if (!touched && Vector3.Distance(playerObject.transform.position, head.transform.position) < 1)
            {
                touched = true;
                playerObject.SendMessage("OnTriggerEnter", head.GetComponent<Collider>());
            }
            Engine.RunFrame(1 / 50f);
            // Runs every 50th frame, once per simulated second; frame / 50 is integer division, so
            // it prints whole seconds.
            if (frame % 50 == 0)
                Console.WriteLine($"{frame / 50,2} s  player {playerObject.transform.position}  cat {cat.transform.position}  head {head.transform.position}"
                    + $"  end menu {(endMenu.activeSelf ? "shown" : "hidden")}  flash {flash.color.a:F2}  scene {SceneManager.GetActiveScene().name}");
        }
        // Level02 if the loop ended on the scene change, Level01 if all 1000 frames ran first.
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}");
    }
}
