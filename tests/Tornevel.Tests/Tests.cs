/*
 * xUnit tests that each build a fresh Scene and drive it through Input, frames, triggers or direct
 * message calls, then assert velocities, angles, UI state and prop states. Parallel runs are
 * turned off because the scene and the scripts share static Input, Time and Physics state, and two
 * scenes running at once would overwrite each other's. Probe is a bare component that records the
 * Target passed to its Msg_Lit, so a test can see that a signal arrived.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Probe : MonoBehaviour
{
    public Target target;

    public void Msg_Lit(Target target)
    {
        this.target = target;
    }
}

public class PlayerTests
{
    [Fact]
    public void WalkingRunningAndCrouchingEaseTowardTheirSpeedsWhereTheBodyFaces()
    {
        var scene = new Scene();
        // This turns the body 90°, so walking forward shows up on x.
        scene.Mouse(45, 0);
        Input.axes["Vertical"] = 1;
        scene.Frame();
        // After one 0.02 s frame the velocity has moved 0.525 of the way from 0 toward the walk
        // speed of 3; 60 more frames, 1.2 s, bring it to 3 within three decimals.
        Assert.Equal(0.525, scene.rigidbody.velocity.x, 3);
        scene.Frames(60);
        Assert.Equal(3, scene.rigidbody.velocity.x, 3);
        Input.buttons.Add("Run");
        scene.Frames(60);
        Assert.Equal(6, scene.rigidbody.velocity.x, 3);
        // Run is still held, so this checks that crouch speed takes precedence over run speed.
        Input.buttons.Add("Crouch");
        scene.Frames(60);
        Assert.Equal(1.5, scene.rigidbody.velocity.x, 3);
        Assert.Equal(Vector3.zero, scene.movement.torso.transform.localPosition);
        Assert.Equal(Vector3.zero, scene.movement.feet.transform.localPosition);
    }

    [Fact]
    public void JumpingSetsTheUpwardVelocityThreeQuartersOfItWhileCrouchedAndOffTheGroundOnlyPushes()
    {
        var scene = new Scene();
        scene.Press("Jump");
        Assert.Equal(5, scene.rigidbody.velocity.y);
        Input.buttons.Add("Crouch");
        scene.Press("Jump");
        // 3.75 is three quarters of jumpStrength 5. Getting exactly this right after the earlier 5
        // shows the jump sets y rather than adding to it.
        Assert.Equal(3.75, scene.rigidbody.velocity.y);
        // The floor leaves the grounded checker, so the player is now in the air.
        Scene.Trigger(scene.movement.grounded, scene.floor, false);
        Input.axes["Vertical"] = 1;
        scene.Press("Jump");
        // In the air, pressing Jump leaves y at 3.75, and forward input adds only a small push
        // along z.
        Assert.Equal(0.035, scene.rigidbody.velocity.z, 5);
        Assert.Equal(3.75, scene.rigidbody.velocity.y);
    }

    [Fact]
    public void StandingUpWaitsWhileCrouchCheckOverlaps()
    {
        var scene = new Scene();
        Input.buttons.Add("Crouch");
        scene.Frame();
        Input.buttons.Remove("Crouch");
        // The floor is used as the obstacle; any collider entering the crouch check holds the
        // player down.
        Scene.Trigger(scene.movement.crouchCheck, scene.floor, true);
        scene.Frames(50);
        // After 1 s the torso has still not risen.
        Assert.Equal(0, scene.movement.torso.transform.localPosition.y);
        Scene.Trigger(scene.movement.crouchCheck, scene.floor, false);
        scene.Frames(50);
        // Once the check is clear, 50 frames are enough to return the torso to its standing height
        // of 1.2.
        Assert.Equal(1.2, scene.movement.torso.transform.localPosition.y, 5);
    }

    [Fact]
    public void MouseXTurnsTheBodyAndMouseYTiltsTheCameraWithin89DegreesWhileEnabled()
    {
        var scene = new Scene();
        scene.Mouse(10, -5);
        // Sensitivity 2 turns Mouse X 10 into 20° of yaw, and Mouse Y −5 into a 10° tilt; a
        // negative Mouse Y gives a positive x angle.
        Assert.Equal(20, scene.player.transform.localEulerAngles.y, 3);
        Assert.Equal(10, scene.lookVertical.transform.localEulerAngles.x, 3);
        scene.Mouse(0, 100);
        // A move of 100 would tilt 10 − 200 = −190°; the tilt is held at −89°, which eulerAngles
        // reports as 271.
        Assert.Equal(271, scene.lookVertical.transform.localEulerAngles.x, 2);
        scene.Mouse(0, -200);
        // −200 would tilt from −89 by +400; the tilt stops at 89.
        Assert.Equal(89, scene.lookVertical.transform.localEulerAngles.x, 2);
        scene.lookHorizontal.Disable();
        scene.lookVertical.Disable();
        scene.Mouse(10, 5);
        Assert.Equal(20, scene.player.transform.localEulerAngles.y, 3);
        Assert.Equal(89, scene.lookVertical.transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void TheUIShowsWhatTheRayHits()
    {
        var scene = new Scene();
        scene.Frame();
        // The ray hits the bulb, a usable item, while nothing is held.
        Assert.Equal("item", scene.UI());
        scene.player.Msg_SetUsedItem(scene.item);
        scene.Frame();
        Assert.Equal("using", scene.UI());
        scene.item.usable = false;
        scene.player.Msg_SetUsedItem(null);
        scene.Frame();
        // An item that is not usable shows no UI when nothing is held.
        Assert.Equal("none", scene.UI());
        scene.player.Msg_SetUsedItem(scene.item);
        // Turning 270° faces the mobile while the bulb is held, which gives "non-usable".
        scene.Mouse(135, 0);
        Assert.Equal("non-usable", scene.UI());
        scene.player.Msg_SetUsedItem(null);
        scene.Frame();
        // A usable object with nothing held shows the item UI.
        Assert.Equal("item", scene.UI());
        scene.mobile.GetComponent<Usable>().usable = false;
        scene.Frame();
        Assert.Equal("non-usable", scene.UI());
        // Turning back 180° faces the socket, a target, with nothing held.
        scene.Mouse(-90, 0);
        Assert.Equal("none", scene.UI());
    }

    [Fact]
    public void UseOnNothingLetsTheHeldItemGo()
    {
        var scene = new Scene();
        scene.player.Msg_SetUsedItem(scene.item);
        // Tilts the camera 60° up, so nothing is in reach of the ray; the held bulb still shows
        // "using".
        scene.Mouse(0, 30);
        Assert.Equal("using", scene.UI());
        scene.Press("Use");
        Assert.Null(scene.player.GetUsedItem());
    }
}

public class ItemAndTargetTests
{
    [Fact]
    public void UseOnAnItemHoldsItAndOnItsTargetPlacesAndLightsIt()
    {
        var scene = new Scene();
        scene.Press("Use");
        Assert.Same(scene.item, scene.player.GetUsedItem());
        // This faces the socket, 90° to the right.
        scene.Mouse(45, 0);
        scene.Press("Use");
        Assert.Null(scene.player.GetUsedItem());
        // The bulb now sits at the socket's x of 1.5.
        Assert.Equal(1.5, scene.item.transform.position.x, 5);
        Assert.False(scene.item.usable);
        Assert.True(scene.bulbItem.pointLight.activeSelf);
        Assert.Equal(Color.white, scene.bulbItem.bulb.GetComponent<Renderer>().material.GetColor("_EmissionColor"));
    }

    [Fact]
    public void AWrongKeyOnlyLetsTheItemGo()
    {
        var scene = new Scene();
        // The key no longer matches the bulb's "Bulb" key.
        scene.target.keyName = "Fuse";
        scene.player.Msg_SetUsedItem(scene.item);
        // Sends the interaction directly, without aiming the ray.
        scene.target.gameObject.Signal<Player>("Interact", scene.player);
        Assert.Null(scene.player.GetUsedItem());
        // z 1.5 is the bulb's starting spot, so the bulb was not moved.
        Assert.Equal(1.5, scene.item.transform.position.z);
        Assert.False(scene.bulbItem.pointLight.activeSelf);
    }

    [Fact]
    public void UseForwardsTheItemsSignalWithTheTarget()
    {
        var scene = new Scene();
        var probe = scene.item.gameObject.AddComponent<Probe>();
        scene.item.signalName = "Lit";
        scene.item.gameObject.Signal<Target>("Use", scene.target);
        Assert.Same(scene.target, probe.target);
    }
}

public class UsableObjectTests
{
    [Fact]
    public void InteractSendsTheSignalOnlyWhileUsableAndNothingIsHeld()
    {
        var scene = new Scene();
        var usable = scene.mobile.GetComponent<Usable>();
        scene.player.Msg_SetUsedItem(scene.item);
        // Blocked because an item is held; the next call is blocked because the object is not
        // usable.
        usable.Msg_Interact(scene.player);
        scene.player.Msg_SetUsedItem(null);
        usable.usable = false;
        usable.Msg_Interact(scene.player);
        Assert.True(scene.mobile.states[0].activeSelf);
        usable.usable = true;
        scene.mobile.gameObject.Signal<Player>("Interact", scene.player);
        Assert.True(scene.mobile.states[1].activeSelf);
    }

    [Fact]
    public void UseOnTheRadioTurnsItUpThenDownAndAfterAClipItWaitsItsIntervalThenPlaysAnother()
    {
        var scene = new Scene();
        var source = scene.radio.source;
        // Turns 180°, to the radio.
        scene.Mouse(90, 0);
        scene.Press("Use");
        Assert.Equal(1, source.volume);
        scene.Press("Use");
        Assert.Equal(0, source.volume);
        for (int clips = 0; clips < 6; clips++)
        {
            var last = source.clip;
            // Time.time < 60 caps the wait at 3000 frames, so a clip that never ends cannot hang
            // the test.
            while (source.isPlaying && Time.time < 60)
            {
                scene.Frame();
            }

            // 40 frames, 0.8 s after the clip ends, is still inside the 1 s interval; 20 more
            // frames make 1.2 s, past it.
            scene.Frames(40);
            Assert.False(source.isPlaying);
            scene.Frames(20);
            Assert.True(source.isPlaying);
            // With two clips, a different clip each time means they alternate.
            Assert.NotSame(last, source.clip);
        }
    }

    [Fact]
    public void TurnShowsTheMobilesNextStateAndWraps()
    {
        var scene = new Scene();
        for (int turns = 1; turns <= 3; turns++)
        {
            scene.mobile.Msg_Turn(scene.player);
            // Turns 1 and 2 show Ringing and Call; turn 3 wraps back to Idle.
            Assert.Equal(new[] { turns == 3, turns == 1, turns == 2 }, System.Array.ConvertAll(scene.mobile.states, s => s.activeSelf));
        }
    }

    [Fact]
    public void OneLightIsOnAtATimeMovingOnEachIntervalInItsOwnColour()
    {
        var scene = new Scene();
        var lights = System.Array.ConvertAll(scene.circusLights.lights, l => l.GetComponent<CircusLight>());
        var material = lights[1].bulb.GetComponent<Renderer>().material;
        // Starts at 0.24 s, and each 25-frame step adds 0.5 s, so every check falls in the middle
        // of an interval; step 3 wraps back to light 0.
        scene.Frames(12);
        for (int step = 0; step < 4; step++)
        {
            Assert.Equal(new[] { step % 3 == 0, step == 1, step == 2 }, System.Array.ConvertAll(lights, l => l.pointLight.activeSelf));
            // Light 1's glass glows green only during its own turn and is black otherwise.
            Assert.Equal(step == 1 ? new Color(0, 1, 0) : Color.black, material.GetColor("_EmissionColor"));
            scene.Frames(25);
        }
    }
}

public class EntityAndOverlapCheckerTests
{
    [Fact]
    public void AListedSignalCallsItsListenersWithTheArgumentWhereTheyTakeOne()
    {
        var scene = new Scene();
        var light = scene.circusLights.lights[0].GetComponent<CircusLight>();
        // Made without Scene.Add, so only the explicit signal reaches it.
        var entity = new GameObject("Switch").AddComponent<Entity>();
        var probe = entity.gameObject.AddComponent<Probe>();
        var flip = new UnityEvent();
        flip.AddPersistentListener(probe, "Msg_Lit");
        flip.AddPersistentListener(light, "Msg_TurnOff");
        entity.signals = new[] { new Signal { name = "Flip", method = flip } };
        // One signal reaches two listeners: Msg_Lit takes the target, and Msg_TurnOff switches
        // light 0 off.
        entity.gameObject.Signal<Target>("Flip", scene.target);
        Assert.Same(scene.target, probe.target);
        Assert.False(light.pointLight.activeSelf);
        Assert.True(entity.gameObject.HasSignal("Flip"));
        Assert.False(entity.gameObject.HasSignal("Turn"));
    }

    [Fact]
    public void OverlapsWhileAnotherColliderIsInButNotOnLayers9And11()
    {
        var checker = new Scene().movement.crouchCheck;
        var other = new GameObject("Ceiling").AddComponent<Collider>();
        // Enters on layers 9 and 11 are ignored; only the final enter on layer 0 makes the checker
        // overlap.
        foreach (var layer in new[] { 9, 11, 0 })
        {
            other.gameObject.layer = layer;
            Scene.Trigger(checker, other, true);
            Assert.Equal(layer == 0, checker.IsOverlapping());
        }

        Assert.True(checker.Contains(other.gameObject));
        Assert.False(checker.Contains(checker.gameObject));
        // One exit for the same collider clears the overlap, even though it entered three times.
        Scene.Trigger(checker, other, false);
        Assert.False(checker.IsOverlapping());
    }
}
