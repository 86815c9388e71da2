/*
 * Switches one light on or off on request, toggling its point light and setting the bulb's
 * emission to black or back to the color read from the material in Awake.
 */
using UnityEngine;

public class CircusLight : MonoBehaviour
{
    public GameObject bulb;
    public GameObject pointLight;

    private Color _initColor;


    public void Msg_TurnOn()
    {
        pointLight.SetActive(true);
        bulb.GetComponent<Renderer>().material.SetColor("_EmissionColor", _initColor);
    }

    public void Msg_TurnOff()
    {
        pointLight.SetActive(false);
        bulb.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
    }

    private void Awake()
    {
        _initColor = bulb.GetComponent<Renderer>().material.GetColor("_EmissionColor");
    }
}
