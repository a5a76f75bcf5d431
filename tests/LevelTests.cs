using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static readonly Vector3 First = new Vector3(0, 0, 2), Last = new Vector3(2, 0, 2);

    static CatController Cat(CharacterMovement player)
    {
        Transform path = Scene.Spawn("Path").transform;
        Scene.Spawn("Waypoint1", First.x, First.y, First.z).transform.SetParent(path);
        Scene.Spawn("Waypoint2", Last.x, Last.y, Last.z).transform.SetParent(path);
        CatController cat = Scene.Spawn("Cat").AddComponent<CatController>();
        cat.destination = path;
        cat.player = player;
        cat.restTarget = Scene.Spawn("Bowl", -5, 0, 0).transform;
        cat.restTime = 0.5f;
        cat.minDistance = 1;
        cat.moveSpeed = 2;
        cat.rotateSpeed = 10;
        return cat;
    }

    [Fact]
    public void TheCatRestsThenWalksItsWaypointsBackAndForth()
    {
        Scene.New();
        CharacterMovement player = Scene.Player();
        player.transform.position = new Vector3(30, 0, 30);
        CatController cat = Cat(player);
        List<Vector3> path = new List<Vector3>();
        for (int i = 0; i < 250; i++)
        {
            Scene.Run(1);
            path.Add(cat.transform.position);
        }
        Assert.Equal(Vector3.zero, path[23]);
        int outward = path.IndexOf(Last), back = path.IndexOf(First, outward), again = path.IndexOf(Last, back);
        Assert.True(0 < outward && outward < back && back < again, $"{outward} {back} {again}");
        Assert.Equal(First, path[back + 20]);
    }

    [Fact]
    public void TheCatFacesANearPlayerAndStopsOnceTheHeadIsFound()
    {
        Scene.New();
        CharacterMovement player = Scene.Player();
        player.transform.position = new Vector3(30, 0, 30);
        CatController cat = Cat(player);
        Scene.Run(40);
        Vector3 at = cat.transform.position;
        player.transform.position = at + new Vector3(0, 0, -0.5f);
        Scene.Run(60);
        Scene.Near(at, cat.transform.position);
        Scene.Near(new Vector3(0, 0, -1), cat.transform.forward);

        player.FindHead();
        player.transform.position = new Vector3(30, 0, 30);
        Scene.Run(30);
        Scene.Near(at, cat.transform.position);
        Scene.Near(new Vector3(0, 0, -1), cat.transform.forward);
    }

    [Fact]
    public void TheHeadConveysAlongXAndThePlayerFlipsItOnce()
    {
        Scene.New();
        GameObject head = Scene.Spawn("Head");
        Conveying conveying = head.AddComponent<Conveying>();
        conveying.speed = 0.1f;
        conveying.right = true;
        ConveyDirection flip = Scene.Spawn("Switch").AddComponent<ConveyDirection>();
        flip.Head = head;
        GameObject player = Scene.Spawn("Player");
        Scene.Run(10);
        Scene.Near(new Vector3(1, 0, 0), head.transform.position);

        flip.Enter("OnTriggerEnter", Scene.Spawn("Cat"));
        Scene.Run(10);
        Scene.Near(new Vector3(2, 0, 0), head.transform.position);
        flip.Enter("OnTriggerEnter", player);
        flip.Enter("OnTriggerEnter", player);
        Scene.Run(20);
        Scene.Near(new Vector3(0, 0, 0), head.transform.position);
    }

    [Fact]
    public void TheBeltPushesAlongZAndItsChangeFlipsItOnce()
    {
        Scene.New();
        BeltMove belt = Scene.Spawn("Belt").AddComponent<BeltMove>();
        belt.speed = 0.5f;
        belt.Direction = true;
        BeltChange change = Scene.Spawn("Change").AddComponent<BeltChange>();
        change.BeltMove = belt.gameObject;
        GameObject box = Scene.Spawn("Box");
        Scene.Run(1);
        belt.Enter("OnTriggerStay", box);
        Scene.Near(new Vector3(0, 0, -0.5f), box.transform.position);

        change.Enter("OnTriggerEnter", box);
        change.Enter("OnTriggerEnter", box);
        belt.Enter("OnTriggerStay", box);
        belt.Enter("OnTriggerStay", box);
        Scene.Near(new Vector3(0, 0, 0.5f), box.transform.position);
    }

    [Fact]
    public void TheConveyorBeltSetsTheVelocityOfWhatTouchesIt()
    {
        Scene.New();
        ConveyorBelt belt = Scene.Spawn("Belt").AddComponent<ConveyorBelt>();
        belt.speed = 5;
        belt.direction = new Vector3(1, 0, 0);
        belt.onBelt = new List<GameObject>();
        Rigidbody box = Scene.Spawn("Box").AddComponent<Rigidbody>();
        belt.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = box.gameObject });
        Scene.Run(1);
        Scene.Near(new Vector3(0.1f, 0, 0), box.velocity);

        belt.gameObject.SendMessage("OnCollisionExit", new Collision { gameObject = box.gameObject });
        box.velocity = Vector3.zero;
        Scene.Run(1);
        Scene.Near(Vector3.zero, box.velocity);
    }

    [Fact]
    public void EnteringEasesBothDoorsApart()
    {
        Scene.New();
        OpenTheDoor door = Scene.Spawn("Door").AddComponent<OpenTheDoor>();
        door.LeftDoor = Scene.Spawn("Left");
        door.RightDoor = Scene.Spawn("Right", 0, 0, 1);
        OpenTheDoorx doorx = Scene.Spawn("DoorX").AddComponent<OpenTheDoorx>();
        doorx.LeftDoor = Scene.Spawn("LeftX");
        doorx.RightDoor = Scene.Spawn("RightX", 1, 0, 0);
        door.movelength = doorx.movelength = 2;
        door.speed = doorx.speed = 0.5f;
        Scene.Run(5);
        Scene.Near(Vector3.zero, door.LeftDoor.transform.position);

        door.Enter("OnTriggerEnter", Scene.Spawn("Player"));
        doorx.Enter("OnTriggerEnter", Scene.Spawn("Player"));
        Scene.Run(1);
        Scene.Near(new Vector3(0, 0, -1), door.LeftDoor.transform.position);
        Scene.Run(30);
        Scene.Near(new Vector3(0, 0, -2), door.LeftDoor.transform.position);
        Scene.Near(new Vector3(0, 0, 3), door.RightDoor.transform.position);
        Scene.Near(new Vector3(2, 0, 0), doorx.LeftDoor.transform.position);
        Scene.Near(new Vector3(-1, 0, 0), doorx.RightDoor.transform.position);
    }

    [Fact]
    public void EnteringDestroysTheDoor()
    {
        Scene.New();
        DestroyDoor trigger = Scene.Spawn("Trigger").AddComponent<DestroyDoor>();
        trigger.Door = Scene.Spawn("Door");
        GameObject player = Scene.Spawn("Player");
        trigger.Enter("OnTriggerEnter", player);
        trigger.Enter("OnTriggerEnter", player);
        Assert.True(trigger.Door == null);
    }

    [Fact]
    public void TheTrapKnocksOnlyThePlayerAlongItsRightAndThePushFades()
    {
        Scene.New();
        KnockBack trap = Scene.Spawn("Trap").AddComponent<KnockBack>();
        trap.transform.rotation = Quaternion.Euler(0, 90, 0);
        trap.force = 10;
        GameObject player = Scene.Spawn("Player");
        trap.player = player.AddComponent<CharacterController>();
        trap.Enter("OnTriggerEnter", Scene.Spawn("Cat", 10, 0, 0));
        Scene.Run(5);
        Scene.Near(Vector3.zero, player.transform.position);

        trap.Enter("OnTriggerEnter", player);
        List<Vector3> path = new List<Vector3> { Vector3.zero };
        for (int i = 0; i < 60; i++)
        {
            Scene.Run(1);
            path.Add(player.transform.position);
        }
        Scene.Near(new Vector3(0, 0, -0.2f), path[1]);
        Assert.True(path[1].z - path[2].z < 0.2f);
        Assert.Equal(path[50], path[60]);
        Assert.True(path[60].z < -1.9f);
    }

    [Fact]
    public void LavaLoadsLevel06()
    {
        Scene.New("Level05");
        Scene.Spawn("Lava").AddComponent<LavaReset>().Enter("OnTriggerEnter", Scene.Spawn("Box"));
        Assert.Equal("Level06", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LavaSendsTheItemBackOnTheFrameCounterEqualsListnumTimesTime()
    {
        Scene.New();
        Locked item = Scene.Spawn("Item", 3, 0, 0).AddComponent<Locked>();
        item.time = 0.5f;
        item.Pos = Scene.Spawn("Pos", 0, 5, 0);
        Scene.Spawn("Lava").AddComponent<LavaReuse>().Enter("OnTriggerEnter", item.gameObject);
        Scene.Run(9);
        Scene.Near(new Vector3(3, 0, 0), item.transform.position);
        Scene.Run(1);
        Scene.Near(new Vector3(0, 5, 0), item.transform.position);
        item.transform.position = new Vector3(3, 0, 0);
        Scene.Run(1);
        Scene.Near(new Vector3(3, 0, 0), item.transform.position);
    }

    [Fact]
    public void WarningsShowTheFlashWhichPulsesOnWhileHidden()
    {
        Scene.New();
        AlphaChange flash = Scene.Spawn("Camera").AddComponent<AlphaChange>();
        flash.length = 4;
        flash.image = Scene.Spawn("Image").AddComponent<Image>();
        flash.image2 = Scene.Spawn("Image2").AddComponent<Image>();
        Warning warning = Scene.Spawn("Warning").AddComponent<Warning>();
        warning.Camera = flash.gameObject;
        warning.Enter("OnTriggerStay", Scene.Spawn("Cat"));
        Assert.Equal(new float[4], Scene.Alphas(flash.image, 4));

        warning.Enter("OnTriggerStay", Scene.Spawn("Player"));
        Assert.Equal(new[] { 1, 1, 0.75f, 0.5f, 0.25f, 0, 0, 0.25f }, Scene.Alphas(flash.image, 8));
        Assert.Equal(0.25f, flash.image2.color.a);

        flash.Show = false;
        LavaWarning lava = Scene.Spawn("LavaWarning").AddComponent<LavaWarning>();
        lava.Camera = flash.gameObject;
        lava.Enter("OnTriggerEnter", Scene.Spawn("Cat"));
        Assert.Equal(new[] { 0.5f }, Scene.Alphas(flash.image2, 1));
    }

    [Fact]
    public void TheChosenCreditPulsesAndTheFinalOneStaysOpaque()
    {
        Scene.New();
        ImageChange credits = Scene.Spawn("Camera").AddComponent<ImageChange>();
        credits.length = 4;
        Image[] images = Enumerable.Range(0, 6).Select(i => Scene.Spawn("Credit" + i).AddComponent<Image>()).ToArray();
        (credits.programmer, credits.leveldesigner, credits.artist, credits.bgm, credits.assets, credits.final) =
            (images[0], images[1], images[2], images[3], images[4], images[5]);
        ChangeImage trigger = Scene.Spawn("Trigger").AddComponent<ChangeImage>();
        trigger.camera1 = credits.gameObject;
        foreach ((int now, float[] alphas) in new[] { (1, new[] { 0, 0.25f, 0.5f }), (3, new[] { 0.75f, 1, 1 }), (6, new[] { 1f, 1, 1 }) })
        {
            trigger.now1 = now;
            if (now > 1)
                trigger.Enter("OnTriggerEnter", Scene.Spawn("Player"));
            Assert.Equal(alphas, Scene.Alphas(images[now - 1], 3));
            Assert.All(images.Where((_, i) => i != now - 1), image => Assert.Equal(0, image.color.a));
        }
    }
}
