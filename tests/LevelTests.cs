/*
 * Checks each level script on its own. A test builds only the objects the script reads, sends by
 * hand the contacts physics would send, and runs 0.02 s frames. Most tests first show that an
 * unrelated object, often one named Cat, leaves the script idle, and then let the player trigger
 * it. Positions match within 1e-3, or within Vector3's 1e-5 equality where a frame must land
 * exactly on a waypoint.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static readonly Vector3 First = new Vector3(0, 0, 2), Last = new Vector3(2, 0, 2);

    /// <summary>
    /// The cat is spawned at the origin and then parented under Cats at x 10. It keeps its world
    /// position, so it starts at (0, 0, 0) with local (-10, 0, 0); the waypoints keep their world
    /// places too.
    /// </summary>
    static CatController Cat(CharacterMovement player)
    {
        Transform path = Host.Spawn("Path").transform;
        Host.Spawn("Waypoint1", First.x, First.y, First.z).transform.SetParent(path);
        Host.Spawn("Waypoint2", Last.x, Last.y, Last.z).transform.SetParent(path);
        CatController cat = Host.Spawn("Cat").AddComponent<CatController>();
        cat.transform.SetParent(Host.Spawn("Cats", 10, 0, 0).transform);
        cat.destination = path;
        cat.player = player;
        cat.restTarget = Host.Spawn("Bowl", -5, 0, 0).transform;
        cat.restTime = 0.5f;
        cat.minDistance = 1;
        cat.moveSpeed = 2;
        cat.rotateSpeed = 10;
        return cat;
    }

    [Fact]
    public void TheCatRestsThenWalksItsWaypointsBackAndForth()
    {
        Host.New();
        CharacterMovement player = Host.Player();
        player.transform.position = new Vector3(30, 0, 30);
        CatController cat = Cat(player);
        List<Vector3> path = new List<Vector3>();
        for (int i = 0; i < 250; i++)
        {
            Host.Run(1);
            path.Add(cat.transform.position);
        }
        // After 24 frames, 0.48 s, the cat is still at the origin, which is inside the 0.5 s
        // restTime.
        Assert.Equal(Vector3.zero, path[23]);
        // IndexOf compares with Vector3's 1e-5 equality. It finds the first frame on Last, then
        // the next frame on First, then Last again, and these must come in that order.
        int outward = path.IndexOf(Last), back = path.IndexOf(First, outward), again = path.IndexOf(Last, back);
        Assert.True(0 < outward && outward < back && back < again, $"{outward} {back} {again}");
        Assert.Equal(First, path[back + 20]);
    }

    [Fact]
    public void TheCatFacesANearPlayerAndStopsOnceTheHeadIsFound()
    {
        Host.New();
        CharacterMovement player = Host.Player();
        player.transform.position = new Vector3(30, 0, 30);
        CatController cat = Cat(player);
        Host.Run(40);
        Vector3 at = cat.transform.position;
        player.transform.position = at + new Vector3(0, 0, -0.5f);
        Host.Run(60);
        // With the player half a unit away, inside minDistance 1, the cat stays put for 60 frames
        // and turns to face the player along (0, 0, -1).
        Host.Near(at, cat.transform.position);
        Host.Near(new Vector3(0, 0, -1), cat.transform.forward);

        player.FindHead();
        player.transform.position = new Vector3(30, 0, 30);
        Host.Run(30);
        // Once the head is found the cat keeps both its place and its facing, even with the player
        // sent far away.
        Host.Near(at, cat.transform.position);
        Host.Near(new Vector3(0, 0, -1), cat.transform.forward);
    }

    [Fact]
    public void TheHeadConveysAlongXAndThePlayerFlipsItOnce()
    {
        Host.New();
        GameObject head = Host.Spawn("Head");
        Conveying conveying = head.AddComponent<Conveying>();
        conveying.speed = 0.1f;
        conveying.right = true;
        ConveyDirection flip = Host.Spawn("Switch").AddComponent<ConveyDirection>();
        flip.Head = head;
        GameObject player = Host.Spawn("Player");
        Host.Run(10);
        // speed is applied per frame, not per second: 10 frames at 0.1 make 1 unit along +x.
        Host.Near(new Vector3(1, 0, 0), head.transform.position);

        flip.Enter("OnTriggerEnter", Host.Spawn("Cat"));
        Host.Run(10);
        Host.Near(new Vector3(2, 0, 0), head.transform.position);
        flip.Enter("OnTriggerEnter", player);
        flip.Enter("OnTriggerEnter", player);
        // The player's two contacts flip the direction only once: 20 frames at 0.1 bring the head
        // from 2 back to 0.
        Host.Run(20);
        Host.Near(new Vector3(0, 0, 0), head.transform.position);
    }

    [Fact]
    public void TheBeltPushesAlongZAndItsChangeFlipsItOnce()
    {
        Host.New();
        BeltMove belt = Host.Spawn("Belt").AddComponent<BeltMove>();
        belt.speed = 0.5f;
        belt.Direction = true;
        BeltChange change = Host.Spawn("Change").AddComponent<BeltChange>();
        change.BeltMove = belt.gameObject;
        GameObject box = Host.Spawn("Box");
        Host.Run(1);
        belt.Enter("OnTriggerStay", box);
        // Each stay moves the box by speed, 0.5, per call with no frame time involved; Direction
        // true means -z.
        Host.Near(new Vector3(0, 0, -0.5f), box.transform.position);

        change.Enter("OnTriggerEnter", box);
        change.Enter("OnTriggerEnter", box);
        belt.Enter("OnTriggerStay", box);
        belt.Enter("OnTriggerStay", box);
        // The two entries flip the belt once, so the two stays each move the box +0.5, from -0.5
        // to 0.5.
        Host.Near(new Vector3(0, 0, 0.5f), box.transform.position);
    }

    [Fact]
    public void TheConveyorBeltSetsTheVelocityOfWhatTouchesIt()
    {
        Host.New();
        ConveyorBelt belt = Host.Spawn("Belt").AddComponent<ConveyorBelt>();
        belt.speed = 5;
        belt.direction = new Vector3(1, 0, 0);
        belt.onBelt = new List<GameObject>();
        Rigidbody box = Host.Spawn("Box").AddComponent<Rigidbody>();
        belt.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = box.gameObject });
        Host.Run(1);
        // velocity equals speed × direction, (5, 0, 0), after a 0.02 s frame and after a 0.01 s
        // frame alike, so it does not scale with deltaTime.
        Host.Near(new Vector3(5, 0, 0), box.velocity);
        Engine.RunFrame(0.01f);
        Host.Near(new Vector3(5, 0, 0), box.velocity);

        belt.gameObject.SendMessage("OnCollisionExit", new Collision { gameObject = box.gameObject });
        box.velocity = Vector3.zero;
        Host.Run(1);
        // After OnCollisionExit, a velocity set to zero stays zero through a frame.
        Host.Near(Vector3.zero, box.velocity);
    }

    [Fact]
    public void EnteringEasesBothDoorsApart()
    {
        Host.New();
        OpenTheDoor door = Host.Spawn("Door").AddComponent<OpenTheDoor>();
        door.LeftDoor = Host.Spawn("Left");
        door.RightDoor = Host.Spawn("Right", 0, 0, 1);
        OpenTheDoorx doorx = Host.Spawn("DoorX").AddComponent<OpenTheDoorx>();
        doorx.LeftDoor = Host.Spawn("LeftX");
        doorx.RightDoor = Host.Spawn("RightX", 1, 0, 0);
        door.movelength = doorx.movelength = 2;
        door.speed = doorx.speed = 0.5f;
        Host.Run(5);
        Host.Near(Vector3.zero, door.LeftDoor.transform.position);

        door.Enter("OnTriggerEnter", Host.Spawn("Player"));
        doorx.Enter("OnTriggerEnter", Host.Spawn("Player"));
        Host.Run(1);
        // One frame after entry the left door is halfway, at -1 of its 2-unit travel; 30 more
        // frames bring it to the full -2.
        Host.Near(new Vector3(0, 0, -1), door.LeftDoor.transform.position);
        Host.Run(30);
        Host.Near(new Vector3(0, 0, -2), door.LeftDoor.transform.position);
        Host.Near(new Vector3(0, 0, 3), door.RightDoor.transform.position);
        Host.Near(new Vector3(2, 0, 0), doorx.LeftDoor.transform.position);
        // OpenTheDoor parts its doors along z, the left to -z and the right to +z, by movelength
        // 2. OpenTheDoorx parts them along x, the left to +x and the right from 1 to -1.
        Host.Near(new Vector3(-1, 0, 0), doorx.RightDoor.transform.position);
    }

    [Fact]
    public void EnteringDestroysTheDoor()
    {
        Host.New();
        DestroyDoor trigger = Host.Spawn("Trigger").AddComponent<DestroyDoor>();
        trigger.Door = Host.Spawn("Door");
        GameObject player = Host.Spawn("Player");
        trigger.Enter("OnTriggerEnter", player);
        trigger.Enter("OnTriggerEnter", player);
        // The second entry finds the door already destroyed and must not throw; the destroyed door
        // then compares equal to null, as in Unity.
        Assert.True(trigger.Door == null);
    }

    [Fact]
    public void TheTrapKnocksOnlyThePlayerAlongItsRightAndThePushFades()
    {
        Host.New();
        KnockBack trap = Host.Spawn("Trap").AddComponent<KnockBack>();
        // Euler(0, 90, 0) turns +x into -z, so the trap's right is (0, 0, -1); the cat's contact
        // moves no one.
        trap.transform.rotation = Quaternion.Euler(0, 90, 0);
        trap.force = 10;
        GameObject player = Host.Spawn("Player");
        trap.player = player.AddComponent<CharacterController>();
        trap.Enter("OnTriggerEnter", Host.Spawn("Cat", 10, 0, 0));
        Host.Run(5);
        Host.Near(Vector3.zero, player.transform.position);

        trap.Enter("OnTriggerEnter", player);
        List<Vector3> path = new List<Vector3> { Vector3.zero };
        for (int i = 0; i < 60; i++)
        {
            Host.Run(1);
            path.Add(player.transform.position);
        }
        // The first frame after the player's contact moves it 0.2, force × 0.02, along -z, and the
        // second frame moves it less.
        Host.Near(new Vector3(0, 0, -0.2f), path[1]);
        Assert.True(path[1].z - path[2].z < 0.2f);
        // The push has died out by frame 50, after more than 1.9 units along -z.
        Assert.Equal(path[50], path[60]);
        Assert.True(path[60].z < -1.9f);
    }

    [Fact]
    public void LavaLoadsLevel06()
    {
        Host.New("Level05");
        Host.Spawn("Lava").AddComponent<LavaReset>().Enter("OnTriggerEnter", Host.Spawn("Box"));
        // Any object in the lava on Level05 loads Level06 within the call itself, with no frame
        // run.
        Assert.Equal("Level06", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LavaSendsTheItemBackOnTheFrameCounterEqualsListnumTimesTime()
    {
        Host.New();
        Locked item = Host.Spawn("Item", 3, 0, 0).AddComponent<Locked>();
        item.time = 0.5f;
        Locked other = Host.Spawn("Other", 3, 0, 0).AddComponent<Locked>();
        other.time = 0.33f;
        item.Pos = other.Pos = Host.Spawn("Pos", 0, 5, 0);
        LavaReuse lava = Host.Spawn("Lava").AddComponent<LavaReuse>();
        lava.Enter("OnTriggerEnter", item.gameObject);
        lava.Enter("OnTriggerEnter", other.gameObject);
        // Entered in this order, other (time 0.33) is sent to Pos on the seventh frame and item
        // (time 0.5) on the tenth. An item put back at (3, 0, 0) afterwards is not sent again.
        Host.Run(6);
        Host.Near(new Vector3(3, 0, 0), other.transform.position);
        Host.Run(1);
        Host.Near(new Vector3(0, 5, 0), other.transform.position);
        Host.Run(2);
        Host.Near(new Vector3(3, 0, 0), item.transform.position);
        Host.Run(1);
        Host.Near(new Vector3(0, 5, 0), item.transform.position);
        item.transform.position = new Vector3(3, 0, 0);
        Host.Run(1);
        Host.Near(new Vector3(3, 0, 0), item.transform.position);
    }

    [Fact]
    public void WarningsShowTheFlashWhichPulsesOnWhileHidden()
    {
        Host.New();
        AlphaChange flash = Host.Spawn("Camera").AddComponent<AlphaChange>();
        flash.length = 4;
        flash.image = Host.Spawn("Image").AddComponent<Image>();
        flash.image2 = Host.Spawn("Image2").AddComponent<Image>();
        Warning warning = Host.Spawn("Warning").AddComponent<Warning>();
        warning.Camera = flash.gameObject;
        warning.Enter("OnTriggerStay", Host.Spawn("Cat"));
        Assert.Equal(new float[4], Host.Alphas(flash.image, 4));

        warning.Enter("OnTriggerStay", Host.Spawn("Player"));
        // After the player's stay the alpha starts at 1 and steps 0.25 a frame (one over length
        // 4), holding an extra frame at each end: 1, 1, down to 0, 0, then rising. image2 ends at
        // the same 0.25.
        Assert.Equal(new[] { 1, 1, 0.75f, 0.5f, 0.25f, 0, 0, 0.25f }, Host.Alphas(flash.image, 8));
        Assert.Equal(0.25f, flash.image2.color.a);

        flash.Show = false;
        LavaWarning lava = Host.Spawn("LavaWarning").AddComponent<LavaWarning>();
        lava.Camera = flash.gameObject;
        lava.Enter("OnTriggerEnter", Host.Spawn("Cat"));
        // With Show cleared, a lava warning from any object, even the cat, still moves image2 on
        // to 0.5 in the next frame.
        Assert.Equal(new[] { 0.5f }, Host.Alphas(flash.image2, 1));
    }

    [Fact]
    public void TheChosenCreditPulsesAndTheFinalOneStaysOpaque()
    {
        Host.New();
        ImageChange credits = Host.Spawn("Camera").AddComponent<ImageChange>();
        credits.length = 4;
        Image[] images = Enumerable.Range(0, 6).Select(i => Host.Spawn("Credit" + i).AddComponent<Image>()).ToArray();
        (credits.programmer, credits.leveldesigner, credits.artist, credits.bgm, credits.assets, credits.final) =
            (images[0], images[1], images[2], images[3], images[4], images[5]);
        ChangeImage trigger = Host.Spawn("Trigger").AddComponent<ChangeImage>();
        trigger.camera1 = credits.gameObject;
        // now1 counts from 1. The programmer credit ramps from 0 by 0.25 a frame with no entry at
        // all. Credit 3, chosen by an entry, carries the ramp on: 0.75, then held at 1. The final
        // credit shows 1 on every frame.
        foreach ((int now, float[] alphas) in new[] { (1, new[] { 0, 0.25f, 0.5f }), (3, new[] { 0.75f, 1, 1 }), (6, new[] { 1f, 1, 1 }) })
        {
            trigger.now1 = now;
            if (now > 1)
                trigger.Enter("OnTriggerEnter", Host.Spawn("Player"));
            Assert.Equal(alphas, Host.Alphas(images[now - 1], 3));
            Assert.All(images.Where((_, i) => i != now - 1), image => Assert.Equal(0, image.color.a));
        }
    }
}
