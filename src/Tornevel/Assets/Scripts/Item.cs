/*
 * When interacted with, sends SetUsedItem with itself to the player; when a target uses it,
 * forwards that Target under signalName if one is set.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public string keyName;
    public bool usable;
    public string signalName;


    public void Msg_Interact(Player player)
    {
        player.gameObject.Signal<Item>("SetUsedItem", this);
    }

    public void Msg_Use(Target target)
    {
        if (signalName != null && signalName != "")
        {
            gameObject.Signal<Target>(signalName, target);
        }
    }
}
