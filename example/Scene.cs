/*
 * Builds the scene's GameObjects in code and plays the engine's part. The constructor resets the
 * static Physics, Input and Time state, wires the player, camera, props and lights with fixed
 * numbers, and sends Awake and then Start to every object. Frame then advances time in fixed 0.02
 * s steps, each sending Update and then FixedUpdate. Tests and the example drive the scene through
 * Frame, Frames, Press, Mouse and Trigger, and read results back through the public fields and UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// Does the engine's part, as a Unity scene would: builds the objects, then runs them frame by frame.
// The player faces the bulb; the lamp socket is 90° to the right, the radio 180° and the mobile 270°.
public class Scene
{
    public Collider floor;
    public Rigidbody rigidbody;
    public Movement movement;
    public Player player;
    public LookHorizontal lookHorizontal;
    public LookVertical lookVertical;
    public Interaction interaction;
    public Item item;
    public BulbItem bulbItem;
    public Target target;
    public GameObject radioButton;
    public Radio radio;
    public Mobile mobile;
    public CircusLights circusLights;

    /// <summary>
    /// Every GameObject made through Add, in creation order. Send walks this list, so an object
    /// made directly with new GameObject gets no Awake, Start or frame messages.
    /// </summary>
    private List<GameObject> _objects = new List<GameObject>();


    public Scene()
    {
        // These are static and outlive a scene, so they are cleared here. Colliders register
        // themselves with Physics when they are created, so the list must be emptied before the
        // floor and props are built.
        Physics.colliders.Clear();
        Input.axes.Clear();
        Input.buttons.Clear();
        // Timed scripts such as the radio and the circus lights count from zero for each new
        // scene.
        Time.time = 0;

        floor = Add("Floor", null, 0, 0, 0).AddComponent<Collider>();

        var body = Add("Player", null, 0, 0, 0);
        rigidbody = body.AddComponent<Rigidbody>();
        movement = body.AddComponent<Movement>();
        movement.walkSpeed = 3;
        movement.runSpeed = 6;
        movement.crouchSpeed = 1.5f;
        movement.jumpStrength = 5;
        // The torso starts at a local height of 1.2. The tests expect crouching to bring both the
        // torso and the feet down to the local origin.
        movement.torso = Solid(Add("Torso", body, 0, 1.2f, 0), 0.5f);
        movement.feet = Solid(Add("Feet", body, 0, 0.5f, 0), 0.5f);
        movement.grounded = Add("Grounded", body, 0, 0, 0).AddComponent<OverlapChecker>();
        // Sits at 1.8, above the head; the tests expect standing up to wait while this checker
        // overlaps something.
        movement.crouchCheck = Add("CrouchCheck", body, 0, 1.8f, 0).AddComponent<OverlapChecker>();
        player = body.AddComponent<Player>();
        lookHorizontal = body.AddComponent<LookHorizontal>();
        lookHorizontal.player = player;
        lookHorizontal.sensitivity = 2;

        // The camera is at 1.6, the same height as the bulb, socket, radio and mobile, so the
        // level centre ray meets them. With 800 × 600 pixels the screen centre is 400, 300.
        var head = Add("Camera", body, 0, 1.6f, 0);
        player.mainCamera = head.AddComponent<Camera>();
        player.mainCamera.pixelWidth = 800;
        player.mainCamera.pixelHeight = 600;
        lookVertical = head.AddComponent<LookVertical>();
        lookVertical.player = player;
        lookVertical.sensitivity = 2;
        interaction = head.AddComponent<Interaction>();
        // Each prop is 1.5 from the camera, and its 0.2 radius puts the ray's entry at 1.5 − 0.2 =
        // 1.3, inside this distance.
        interaction.interactionDistance = 2;
        interaction.player = player;
        // The three UI objects have no parent; UI() reads them only as active flags.
        interaction.uiItem = Add("UIItem", null, 0, 0, 0);
        interaction.uiUsing = Add("UIUsing", null, 0, 0, 0);
        interaction.uiNonUsable = Add("UINonUsable", null, 0, 0, 0);

        // Straight ahead of the camera at eye height, so it is what the player faces at the start.
        var bulb = Add("Bulb", null, 0, 1.6f, 1.5f);
        Solid(bulb, 0.2f);
        item = bulb.AddComponent<Item>();
        item.keyName = "Bulb";
        item.usable = true;
        bulbItem = bulb.AddComponent<BulbItem>();
        bulbItem.bulb = Lamp(bulb, Color.black, out bulbItem.pointLight);

        var socket = Add("Socket", null, 1.5f, 1.6f, 0);
        Solid(socket, 0.2f);
        target = socket.AddComponent<Target>();
        target.keyName = "Bulb";
        target.pivot = Add("Pivot", socket, 0, -0.1f, 0);
        // The tests expect a bulb placed here to end with usable set to false.
        target.turnsUsableOff = true;

        var radioBody = Add("Radio", null, 0, 1.6f, -1.5f);
        Usable(radioBody, "Toggle");
        radio = radioBody.AddComponent<Radio>();
        radio.source = radioBody.AddComponent<AudioSource>();
        // Clips of 2 s and 3 s, with a 1 s gap between them, as the radio test measures.
        radio.clips = new[] { new AudioClip { name = "Waltz", length = 2 }, new AudioClip { name = "March", length = 3 } };
        radio.interval = 1;
        // The radio body has no collider of its own; the ray hits this button, and its Entity's
        // parentObject links the hit back to radioBody, which holds the Usable and the Radio.
        radioButton = Add("RadioButton", radioBody, 0, 0, 0);
        Solid(radioButton, 0.2f);
        radioButton.AddComponent<Entity>().parentObject = radioBody;

        var phone = Add("Mobile", null, -1.5f, 1.6f, 0);
        Solid(phone, 0.2f);
        Usable(phone, "Turn");
        mobile = phone.AddComponent<Mobile>();
        // Only Idle stays active; Msg_Turn is expected to step through the three states in this
        // order.
        mobile.states = new[] { Add("Idle", phone, 0, 0, 0), Add("Ringing", phone, 0, 0, 0), Add("Call", phone, 0, 0, 0) };
        mobile.states[1].SetActive(false);
        mobile.states[2].SetActive(false);
        var turn = new UnityEvent();
        // The "Turn" signal maps to Mobile.Msg_Turn. Its name matches the signalName given to
        // Usable above, so interacting with the phone reaches this listener.
        turn.AddPersistentListener(mobile, "Msg_Turn");
        phone.AddComponent<Entity>().signals = new[] { new Signal { name = "Turn", method = turn } };

        circusLights = Add("CircusLights", null, 0, 5, 0).AddComponent<CircusLights>();
        circusLights.interval = 0.5f;
        circusLights.lights = new GameObject[3];
        for (int i = 0; i < circusLights.lights.Length; i++)
        {
            circusLights.lights[i] = Add("CircusLight" + i, circusLights.gameObject, i, 0, 0);
            var light = circusLights.lights[i].AddComponent<CircusLight>();
            // Light i gets the colour channel at index i: red, green, blue. For i = 1 this gives
            // (0, 1, 0), which the light test expects as light 1's emission while it is on.
            light.bulb = Lamp(circusLights.lights[i], new Color(i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0), out light.pointLight);
        }

        // Every object receives Awake before any object receives Start.
        Send("Awake");
        Send("Start");
        // Puts the floor inside the grounded checker, so the player counts as standing from the
        // first frame.
        Trigger(movement.grounded, floor, true);
    }

    // Reports another collider entering or leaving a trigger, as the physics engine would
    public static void Trigger(Component trigger, Collider other, bool enter)
    {
        // The collider is passed as the message argument to each component on the trigger's
        // object; components without the method are skipped.
        trigger.gameObject.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", other, SendMessageOptions.DontRequireReceiver);
    }

    public void Frame()
    {
        // A fixed step, so 50 frames are exactly 1 s of Time.time.
        Time.deltaTime = 0.02f;
        Time.time += Time.deltaTime;
        Send("Update");
        Send("FixedUpdate");
        // Cleared only after both passes, so a press counts as down in exactly one Update and one
        // FixedUpdate. Held buttons in Input.buttons stay until they are removed.
        Input.buttonsDown.Clear();
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Frame();
        }
    }

    // A button pressed in one frame
    public void Press(string button)
    {
        // Input.buttons is left untouched, so GetButton stays false for a pressed button.
        Input.buttonsDown.Add(button);
        Frame();
    }

    // The mouse moved by x, y in one frame
    public void Mouse(float x, float y)
    {
        Input.axes["Mouse X"] = x;
        Input.axes["Mouse Y"] = y;
        Frame();
        // The axes go back to 0 so the turn is applied in one frame only.
        Input.axes["Mouse X"] = 0;
        Input.axes["Mouse Y"] = 0;
    }

    public string UI()
    {
        // The first active flag wins, in the order item, using, non-usable; "none" is returned
        // when all three are off.
        return interaction.uiItem.activeSelf ? "item" : interaction.uiUsing.activeSelf ? "using" : interaction.uiNonUsable.activeSelf ? "non-usable" : "none";
    }

    private void Send(string message)
    {
        foreach (var go in _objects)
        {
            // Messages reach objects in creation order, and each object's components in the order
            // they were added.
            go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }

    private GameObject Add(string name, GameObject parent, float x, float y, float z)
    {
        var go = new GameObject(name);
        // With no parent, localPosition is also the world position.
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        _objects.Add(go);
        return go;
    }

    private static CapsuleCollider Solid(GameObject go, float radius)
    {
        var collider = go.AddComponent<CapsuleCollider>();
        collider.radius = radius;
        return collider;
    }

    private static void Usable(GameObject go, string signalName)
    {
        var usable = go.AddComponent<Usable>();
        usable.signalName = signalName;
        usable.usable = true;
    }

    // A bulb that glows in its emission colour, with its point light off
    private GameObject Lamp(GameObject parent, Color emission, out GameObject pointLight)
    {
        // The emission colour goes on a child named after the parent with "Glass" added, and that
        // child is what Lamp returns.
        var glass = Add(parent.name + "Glass", parent, 0, 0, 0);
        glass.AddComponent<Renderer>().material.SetColor("_EmissionColor", emission);
        pointLight = Add(parent.name + "Light", parent, 0, 0, 0);
        // Lamps start with their point light off.
        pointLight.SetActive(false);
        return glass;
    }
}
