/*
 * Accepts a held item. If the item's keyName matches, the item is snapped to the pivot, made
 * unusable if turnsUsableOff is set, and sent Use with this target. The player's held item is
 * cleared whether or not it matched.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
    public string keyName;
    public bool turnsUsableOff;
    public GameObject pivot;


    public void Msg_Interact(Player player)
    {
        var usedItem = player.GetUsedItem();

        if (usedItem == null)
        {
            return;
        }
        
        if (usedItem.keyName == keyName)
        {
            usedItem.transform.position = pivot.transform.position;
            usedItem.transform.rotation = pivot.transform.rotation;

            if (turnsUsableOff)
            {
                usedItem.usable = false;
            }
            
            usedItem.gameObject.Signal<Target>("Use", this);
        }

        player.Msg_SetUsedItem(null);
    }
}
