/*
 * When interacted with while usable and with empty hands, sends signalName with the player to this
 * object.
 */
using UnityEngine;

public class Usable : MonoBehaviour
{
    public string signalName;
    public bool usable;


    public void Msg_Interact(Player player)
    {
        if (usable && player.GetUsedItem() == null)
        {
            gameObject.Signal<Player>(signalName, player);
        }
    }
}
