/*
 * On Msg_Use, switches on the point light and turns the bulb's emission white, so the bulb shows
 * as lit.
 */
using UnityEngine;

public class BulbItem : MonoBehaviour
{
    public GameObject bulb;
    public GameObject pointLight;

    public void Msg_Use(Target target)
    {
        pointLight.SetActive(true);
        bulb.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.white);
    }
}
