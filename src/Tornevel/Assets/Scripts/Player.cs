using UnityEngine;

public class Player : MonoBehaviour
{
    public Camera mainCamera;

    private Item _usedItem;


    public Item GetUsedItem()
    {
        return _usedItem;
    }

    public void Msg_SetUsedItem(Item item)
    {
        _usedItem = item;
    }

    // Casts from the camera through the point x, y pixels off the centre of the screen
    public bool Raycast(float x, float y, out RaycastHit hit, float distance)
    {
        // Half the pixel size shifts the offset to screen coordinates: 0, 0 on an 800 × 600 camera
        // is 400, 300.
        var ray = mainCamera.ScreenPointToRay(new Vector3(mainCamera.pixelWidth * 0.5f + x, mainCamera.pixelHeight * 0.5f + y, 0));
        return Physics.Raycast(ray, out hit, distance);
    }
}
