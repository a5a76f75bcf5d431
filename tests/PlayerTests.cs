/*
 * Checks the player, game manager, head and camera scripts on Host's grounded player. It drives
 * them with held axes, a pressed key or a head contact, then counts frames of 0.02 s. Manager
 * builds a GameManager bound for Level02 with one flash image, flashSpeed 25 and length 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void InputWalksAndTurnsThePlayerOnTheGround()
    {
        Host.New();
        CharacterMovement player = Host.Player();
        Input.axes["Vertical"] = 1;
        Host.Run(50);
        // A Vertical of 1 held for 50 frames, one second, walks the player 6 units along +z at its
        // default speed.
        Host.Near(new Vector3(0, 0, 6), player.transform.position);
        Assert.True(player.animator.GetBool("IsMoving") && player.animator.GetBool("MovingForward"));

        Input.axes["Vertical"] = 0;
        Input.axes["Horizontal"] = 1;
        Host.Run(45);
        // Horizontal alone turns the player without walking it: within 45 frames the facing goes
        // from +z to +x.
        Host.Near(new Vector3(1, 0, 0), player.transform.forward);

        // Root motion alone: the animator's distance along facing, backwards for a negative axis.
        player.speed = 0;
        player.animator.deltaPosition = new Vector3(0.3f, 0, 0.4f);
        Input.axes["Horizontal"] = 0;
        Input.axes["Vertical"] = -1;
        Host.Run(10);
        // |(0.3, 0, 0.4)| is 0.5, so 10 frames moving backwards against the +x facing take x from
        // 0 to -5, while z stays at 6.
        Host.Near(new Vector3(-5, 0, 6), player.transform.position);
        Assert.False(player.animator.GetBool("MovingForward"));
    }

    [Fact]
    public void GravityAccumulatesUnlessTheGroundCheckHoldsIt()
    {
        Host.New();
        CharacterMovement player = Host.Player(solidGround: false);
        Host.Run(1);
        List<float> heights = new List<float>();
        for (int i = 0; i < 6; i++)
        {
            heights.Add(player.transform.position.y);
            Host.Run(1);
            if (i == 2)
                player.groundMask = new LayerMask();
        }
        // Held at -2 by the ground check: the same drop each frame; then, with no ground in the mask,
        // a drop that grows by gravity x deltaTime x deltaTime each frame.
        Assert.Equal(2.196f * 0.02f, heights[1] - heights[2], 4);
        Assert.Equal(heights[0] - heights[1], heights[1] - heights[2], 4);
        Assert.Equal(heights[4] - heights[5] - 0.196f * 0.02f, heights[3] - heights[4], 4);
    }

    [Fact]
    public void OnlyTheHeadIsFoundAndThenInputNoLongerMoves()
    {
        Host.New();
        CharacterMovement player = Host.Player();
        Input.axes["Vertical"] = 1;
        player.Enter("OnTriggerEnter", Host.Spawn("Cat"));
        // A contact from the cat does not count as finding the head; the contact from Head below
        // does.
        Assert.False(player.foundHead);

        player.FindHead();
        Vector3 at = player.transform.position;
        Host.Run(10);
        // Once the head is found, the held Vertical of 1 no longer moves the player over 10
        // frames.
        Host.Near(at, player.transform.position);
        Assert.True(player.foundHead && player.animator.GetBool("foundHead"));
    }

    static GameManager Manager(CharacterMovement player, out Image flash)
    {
        GameManager manager = Host.Spawn("GameManager").AddComponent<GameManager>();
        manager.player = player;
        manager.nextScene = "Level02";
        manager.EndMenu = Host.Spawn("EndMenu");
        manager.EndMenu.SetActive(false);
        flash = Host.Spawn("Flash").AddComponent<Image>();
        manager.ImageList = new List<Image> { flash };
        manager.flashSpeed = 25;
        manager.length = 2;
        return manager;
    }

    [Fact]
    public void FindingTheHeadShowsTheEndMenuFlashesAndLoadsTheNextScene()
    {
        Host.New("Level01");
        CharacterMovement player = Host.Player();
        GameManager manager = Manager(player, out Image flash);
        Host.Run(5);
        Assert.False(manager.EndMenu.activeSelf);

        player.FindHead();
        // 249 frames after the find, the menu is shown, the flash has reached 0, 0.5 and 1, and
        // the scene is unchanged. Three frames more, 252 in all, load Level02.
        List<float> alphas = Host.Alphas(flash, 249);
        Assert.True(manager.EndMenu.activeSelf);
        Assert.Contains(0f, alphas);
        Assert.Contains(0.5f, alphas);
        Assert.Contains(1f, alphas);
        Assert.Equal("Level01", SceneManager.GetActiveScene().name);
        Host.Run(3);
        Assert.Equal("Level02", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Level07KeepsItsEndScreen()
    {
        Host.New("Level07");
        CharacterMovement player = Host.Player();
        GameManager manager = Manager(player, out _);
        player.FindHead();
        // On Level07 the end menu stays up and no scene is loaded, even after 300 frames.
        Host.Run(300);
        Assert.Equal("Level07", SceneManager.GetActiveScene().name);
        Assert.True(manager.EndMenu.activeSelf);
    }

    [Fact]
    public void KeyRReloadsTheCurrentScene()
    {
        Host.New("Level03");
        GameManager manager = Manager(Host.Player(), out _);
        Host.Run(3);
        Assert.False(manager == null);

        Input.keysDown.Add(KeyCode.R);
        Host.Run(1);
        Assert.Equal("Level03", SceneManager.GetActiveScene().name);
        // One frame with R down reloads Level03 itself, and the manager made before then compares
        // equal to null.
        Assert.True(manager == null);
    }

    [Fact]
    public void TheFoundHeadStraightensFliesToItsParentsAndFacesTheTarget()
    {
        Host.New();
        CharacterMovement player = Host.Player();
        GameObject head = Host.Spawn("Head", 0, 1, 5);
        head.transform.rotation = Quaternion.Euler(0, 0, 90);
        HeadController controller = head.AddComponent<HeadController>();
        controller.player = player;
        controller.rotateSpeed = 90;
        controller.moveSpeed = 5;
        controller.parents = new List<Transform> { Host.Spawn("Neck", 0, 2, 0).transform };
        controller.finalTarget = Host.Spawn("Exit", 10, 2, 0).transform;
        Host.Run(25);
        Assert.True(head.transform.rotation == Quaternion.Euler(0, 0, 90));

        player.FindHead();
        // At rotateSpeed 90 degrees a second, the 90-degree tilt takes 50 frames to undo. The head
        // does not move until it is upright, so after 49 frames it is still tilted at (0, 1, 5).
        Host.Run(49);
        Assert.False(head.transform.localRotation == Quaternion.Euler(0, 0, 0));
        Host.Near(new Vector3(0, 1, 5), head.transform.position);
        Host.Run(1);
        Assert.True(head.transform.localRotation == Quaternion.Euler(0, 0, 0));

        Host.Run(100);
        // From (0, 1, 5) to the neck at (0, 2, 0) is about 5.1 units, roughly a second at
        // moveSpeed 5, so 100 frames reach it. There the head faces +x, toward the exit at (10, 2,
        // 0).
        Host.Near(new Vector3(0, 2, 0), head.transform.position);
        Assert.True(Vector3.Distance(new Vector3(1, 0, 0), head.transform.forward) < 0.2f);
    }

    [Fact]
    public void TheCameraFollowsTheHead()
    {
        Host.New();
        GameObject head = Host.Spawn("Head", 1, 2, 3);
        FollowTheHead camera = Host.Spawn("Camera").AddComponent<FollowTheHead>();
        camera.Head = head;
        Host.Run(1);
        // One frame puts the camera exactly on the head's position.
        Host.Near(head.transform.position, camera.transform.position);
    }
}
