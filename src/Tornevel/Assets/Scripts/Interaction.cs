/*
 * While enabled, casts a ray through the player at the stored click position each frame and shows
 * one of three UI hints (item, using or non-usable), or none, for what it hits. Pressing Use sends
 * an Interact signal carrying the player to the hit object. When nothing is hit, it instead calls
 * the player's Msg_SetUsedItem with null. EnableInteraction and DisableInteraction gate all of
 * this.
 */
using UnityEngine;

public class Interaction : MonoBehaviour
{
    public float interactionDistance;
    public Player player;

    public GameObject uiItem;
    public GameObject uiUsing;
    public GameObject uiNonUsable;


    private int _screenWidth;
    private int _screenHeight;
    private float _clickPosX;
    private float _clickPosY;
    private bool _state;


    public void EnableInteraction()
    {
        _state = true;
    }

    public void DisableInteraction()
    {
        _state = false;
    }

    public void SetClickPosition(float x, float y)
    {
        _clickPosX = x;
        _clickPosY = y;
    }

    /// <summary>
    /// The four SetUI methods leave at most one of the three hint objects active.
    /// </summary>
    public void SetUIItem()
    {
        uiItem.SetActive(true);
        uiUsing.SetActive(false);
        uiNonUsable.SetActive(false);
    }

    public void SetUIUsing()
    {
        uiItem.SetActive(false);
        uiUsing.SetActive(true);
        uiNonUsable.SetActive(false);
    }

    public void SetUINonUsable()
    {
        uiItem.SetActive(false);
        uiUsing.SetActive(false);
        uiNonUsable.SetActive(true);
    }

    public void SetUINone()
    {
        uiItem.SetActive(false);
        uiUsing.SetActive(false);
        uiNonUsable.SetActive(false);
    }

    private void Start()
    {
        _screenWidth = player.mainCamera.pixelWidth;
        _screenHeight = player.mainCamera.pixelHeight;

        // Until SetClickPosition is called again, the ray is cast at (0, 0).
        SetClickPosition(0, 0);

        EnableInteraction();
    }

    private void Update()
    {
        if (_state)
        {
            RaycastHit hit;

            if (player.Raycast(_clickPosX, _clickPosY, out hit, interactionDistance))
            {
                var go = hit.collider.gameObject;

                var usable = go.GetComponent<Usable>();
                var item = go.GetComponent<Item>();
                // Use Usable first to prevent Usable.usable check skip
                if (usable != null)
                {
                    // A disabled Usable shows the non-usable hint. An enabled one shows the item
                    // hint only while GetUsedItem returns null, matching Usable.Msg_Interact,
                    // which ignores interaction while an item is held.
                    if (!usable.usable)
                    {
                        SetUINonUsable();
                    }
                    else if (player.GetUsedItem() == null)
                    {
                        SetUIItem();
                    }
                    else
                    {
                        SetUINonUsable();
                    }
                }
                else if (item != null && item.usable)
                {
                    // A usable Item shows the item hint with empty hands, and the using hint while
                    // another item is held.
                    if (player.GetUsedItem() == null)
                    {
                        SetUIItem();
                    }
                    else
                    {
                        SetUIUsing();
                    }
                }
                else // Default
                {
                    // Anything else shows the using hint while an item is held and no hint
                    // otherwise.
                    if (player.GetUsedItem() == null)
                    {
                        SetUINone();
                    }
                    else
                    {
                        SetUIUsing();
                    }
                }

                if (Input.GetButtonDown("Use"))
                {
                    // Item, Target and Usable each handle this through Msg_Interact.
                    hit.collider.gameObject.Signal<Player>("Interact", player);
                }
            }
            else
            {
                if (player.GetUsedItem() == null)
                {
                    SetUINone();
                }
                else
                {
                    SetUIUsing();
                }

                if (Input.GetButtonDown("Use"))
                {
                    // Pressing Use while aiming at nothing passes null to the player's
                    // Msg_SetUsedItem, as Target does after each use.
                    player.Msg_SetUsedItem(null);
                }
            }
        }
    }
}
