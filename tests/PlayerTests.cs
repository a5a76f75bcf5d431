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
        Scene.New();
        CharacterMovement player = Scene.Player();
        Input.axes["Vertical"] = 1;
        Scene.Run(50);
        Scene.Near(new Vector3(0, 0, 6), player.transform.position);
        Assert.True(player.animator.GetBool("IsMoving") && player.animator.GetBool("MovingForward"));

        Input.axes["Vertical"] = 0;
        Input.axes["Horizontal"] = 1;
        Scene.Run(45);
        Scene.Near(new Vector3(1, 0, 0), player.transform.forward);

        // Root motion alone: the animator's distance along facing, backwards for a negative axis.
        player.speed = 0;
        player.animator.deltaPosition = new Vector3(0.3f, 0, 0.4f);
        Input.axes["Horizontal"] = 0;
        Input.axes["Vertical"] = -1;
        Scene.Run(10);
        Scene.Near(new Vector3(-5, 0, 6), player.transform.position);
        Assert.False(player.animator.GetBool("MovingForward"));
    }

    [Fact]
    public void GravityAccumulatesUnlessTheGroundCheckHoldsIt()
    {
        Scene.New();
        CharacterMovement player = Scene.Player(solidGround: false);
        Scene.Run(1);
        List<float> heights = new List<float>();
        for (int i = 0; i < 6; i++)
        {
            heights.Add(player.transform.position.y);
            Scene.Run(1);
            if (i == 2)
                player.groundMask = new LayerMask();
        }
        Assert.Equal(2.196f * 0.02f, heights[1] - heights[2], 4);
        Assert.Equal(heights[0] - heights[1], heights[1] - heights[2], 4);
        Assert.Equal(heights[4] - heights[5] - 0.196f * 0.02f, heights[3] - heights[4], 4);
    }

    [Fact]
    public void OnlyTheHeadIsFoundAndThenInputNoLongerMoves()
    {
        Scene.New();
        CharacterMovement player = Scene.Player();
        Input.axes["Vertical"] = 1;
        player.Enter("OnTriggerEnter", Scene.Spawn("Cat"));
        Assert.False(player.foundHead);

        player.FindHead();
        Vector3 at = player.transform.position;
        Scene.Run(10);
        Scene.Near(at, player.transform.position);
        Assert.True(player.foundHead && player.animator.GetBool("foundHead"));
    }

    static GameManager Manager(CharacterMovement player, out Image flash)
    {
        GameManager manager = Scene.Spawn("GameManager").AddComponent<GameManager>();
        manager.player = player;
        manager.nextScene = "Level02";
        manager.EndMenu = Scene.Spawn("EndMenu");
        manager.EndMenu.SetActive(false);
        flash = Scene.Spawn("Flash").AddComponent<Image>();
        manager.ImageList = new List<Image> { flash };
        manager.flashSpeed = 50;
        manager.length = 2;
        return manager;
    }

    [Fact]
    public void FindingTheHeadShowsTheEndMenuFlashesAndLoadsTheNextScene()
    {
        Scene.New("Level01");
        CharacterMovement player = Scene.Player();
        GameManager manager = Manager(player, out Image flash);
        Scene.Run(5);
        Assert.False(manager.EndMenu.activeSelf);

        player.FindHead();
        List<float> alphas = Scene.Alphas(flash, 249);
        Assert.True(manager.EndMenu.activeSelf);
        Assert.Contains(0f, alphas);
        Assert.Contains(0.5f, alphas);
        Assert.Contains(1f, alphas);
        Assert.Equal("Level01", SceneManager.GetActiveScene().name);
        Scene.Run(3);
        Assert.Equal("Level02", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Level07KeepsItsEndScreen()
    {
        Scene.New("Level07");
        CharacterMovement player = Scene.Player();
        GameManager manager = Manager(player, out _);
        player.FindHead();
        Scene.Run(300);
        Assert.Equal("Level07", SceneManager.GetActiveScene().name);
        Assert.True(manager.EndMenu.activeSelf);
    }

    [Fact]
    public void KeyRReloadsTheCurrentScene()
    {
        Scene.New("Level03");
        GameManager manager = Manager(Scene.Player(), out _);
        Scene.Run(3);
        Assert.False(manager == null);

        Input.keysDown.Add(KeyCode.R);
        Scene.Run(1);
        Assert.Equal("Level03", SceneManager.GetActiveScene().name);
        Assert.True(manager == null);
    }

    [Fact]
    public void TheFoundHeadStraightensFliesToItsParentsAndFacesTheTarget()
    {
        Scene.New();
        CharacterMovement player = Scene.Player();
        GameObject head = Scene.Spawn("Head", 0, 1, 5);
        head.transform.rotation = Quaternion.Euler(0, 0, 90);
        HeadController controller = head.AddComponent<HeadController>();
        controller.player = player;
        controller.rotateSpeed = 90;
        controller.moveSpeed = 5;
        controller.parents = new List<Transform> { Scene.Spawn("Neck", 0, 2, 0).transform };
        controller.finalTarget = Scene.Spawn("Exit", 10, 4, 0).transform;
        Scene.Run(25);
        Assert.True(head.transform.rotation == Quaternion.Euler(0, 0, 90));

        player.FindHead();
        Scene.Run(49);
        Assert.False(head.transform.localRotation == Quaternion.Euler(0, 0, 0));
        Scene.Near(new Vector3(0, 1, 5), head.transform.position);
        Scene.Run(1);
        Assert.True(head.transform.localRotation == Quaternion.Euler(0, 0, 0));

        // Moved to the parent's localPosition in the parent's own space.
        Scene.Run(100);
        Scene.Near(new Vector3(0, 4, 0), head.transform.position);
        Assert.True(Vector3.Distance(new Vector3(1, 0, 0), head.transform.forward) < 0.2f);
    }

    [Fact]
    public void TheCameraFollowsTheHead()
    {
        Scene.New();
        GameObject head = Scene.Spawn("Head", 1, 2, 3);
        FollowTheHead camera = Scene.Spawn("Camera").AddComponent<FollowTheHead>();
        camera.Head = head;
        Scene.Run(1);
        Scene.Near(head.transform.position, camera.transform.position);
    }
}
