/*
 * Plays a fixed script against one Scene: it holds Input axes and buttons, or presses them for
 * single frames, and turns the view with Mouse to face each prop in turn. After each step it
 * prints the rigidbody velocity, the angles, the UI state or a prop's state. Every step works on
 * the same shared state, so each one starts where the previous one left the player and the props.
 */
using System;
using UnityEngine;

// Plays the scene as a player would, through Input, and prints what the scripts did at each step
public static class Program
{
    public static void Main()
    {
        var scene = new Scene();

        // Vertical stays at 1 for the rest of the run, so the run and crouch steps also move
        // forward.
        Input.axes["Vertical"] = 1;
        scene.Frames(30);
        Console.WriteLine("walk forward: velocity " + scene.rigidbody.velocity);
        Input.buttons.Add("Run");
        scene.Frames(30);
        Console.WriteLine("run: velocity " + scene.rigidbody.velocity);
        Input.buttons.Remove("Run");
        Input.buttons.Add("Crouch");
        scene.Frames(30);
        Console.WriteLine("crouch: velocity " + scene.rigidbody.velocity + ", torso at " + scene.movement.torso.transform.localPosition);
        Input.buttons.Remove("Crouch");
        scene.Press("Jump");
        Console.WriteLine("jump: velocity " + scene.rigidbody.velocity);

        scene.Mouse(15, -10);
        Console.WriteLine("mouse right and down: body turned to " + scene.player.transform.localEulerAngles.y.ToString("F1") + "°, camera tilted to " + scene.lookVertical.transform.localEulerAngles.x.ToString("F1") + "°");
        scene.Mouse(-15, 10);
        Console.WriteLine("aim at the bulb: UI " + scene.UI());
        scene.Press("Use");
        Console.WriteLine("use: holding the bulb " + (scene.player.GetUsedItem() == scene.item));
        // A mouse move of 45 at sensitivity 2 turns the body 90°, from the bulb to the socket; the
        // two later Mouse(45, 0) calls then reach the radio and the mobile.
        scene.Mouse(45, 0);
        Console.WriteLine("aim at the socket: UI " + scene.UI());
        scene.Press("Use");
        Console.WriteLine("use: holding the bulb " + (scene.player.GetUsedItem() == scene.item) + ", bulb at " + scene.item.transform.position + ", lit " + scene.bulbItem.pointLight.activeSelf);

        scene.Mouse(45, 0);
        scene.Press("Use");
        scene.Frames(100);
        Console.WriteLine("aim at the radio, use, wait 2 s: radio volume " + scene.radio.source.volume + ", playing " + scene.radio.source.clip.name);
        scene.Mouse(45, 0);
        scene.Press("Use");
        Console.WriteLine("aim at the mobile and use: mobile shows " + Array.Find(scene.mobile.states, s => s.activeSelf).name);

        for (int i = 0; i < 4; i++)
        {
            Console.WriteLine("circus lights at " + Time.time.ToString("F1") + " s: lit " + Array.Find(scene.circusLights.lights, l => l.GetComponent<CircusLight>().pointLight.activeSelf).name);
            // 25 frames make 0.5 s, the circus lights' interval, so each printed line should name
            // the next light.
            scene.Frames(25);
        }
    }
}
