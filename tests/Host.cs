/*
 * Each test starts with New, which reloads a scene so that earlier objects are destroyed and
 * clears the held axes. It then builds objects with Spawn or Player, sends contacts with Enter,
 * and advances the game with Run. Enter stands in for physics, Near compares positions within
 * 1e-3, and Alphas samples an image's alpha once per frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host's part as the example does: builds objects, sets input, runs frames of 1/50 s.
static class Host
{
    /// <summary>
    /// Input is static, so without this a Vertical held by one test would walk the next test's
    /// player.
    /// </summary>
    public static void New(string name = "Test")
    {
        SceneManager.LoadScene(name);
        Input.axes.Clear();
    }

    public static GameObject Spawn(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.RunFrame(0.02f);
    }

    public static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");

    /// <summary>
    /// Reuses other's Collider or adds one, so the message always carries a Collider of other; it
    /// goes to every script on target's object.
    /// </summary>
    public static void Enter(this Component target, string message, GameObject other) =>
        target.gameObject.SendMessage(message, other.GetComponent<Collider>() ?? other.AddComponent<Collider>());

    // A player standing on a solid ground on layer 8, its ground check at the feet.
    public static CharacterMovement Player(bool solidGround = true)
    {
        GameObject ground = Spawn("Ground", 0, -0.5f, 0);
        ground.layer = 8;
        Collider box = ground.AddComponent<Collider>();
        box.size = new Vector3(100, 1, 100);
        // A trigger ground lets the player fall through while still being on layer 8, which leaves
        // the ground check alone to govern the vertical speed.
        box.isTrigger = !solidGround;
        GameObject player = Spawn("Player");
        CharacterMovement movement = player.AddComponent<CharacterMovement>();
        movement.controller = player.AddComponent<CharacterController>();
        player.AddComponent<Rigidbody>();
        movement.animator = player.AddComponent<Animator>();
        movement.groundcheck = Spawn("GroundCheck").transform;
        movement.groundcheck.SetParent(player.transform);
        movement.groundMask = new LayerMask { value = 1 << 8 };
        return movement;
    }

    public static void FindHead(this CharacterMovement player) => player.Enter("OnTriggerEnter", Spawn("Head"));

    public static List<float> Alphas(Image image, int frames)
    {
        List<float> alphas = new List<float>();
        for (int i = 0; i < frames; i++)
        {
            Run(1);
            alphas.Add(image.color.a);
        }
        return alphas;
    }
}
