/*
 * Runs a chase along the lights. Every interval seconds it sends TurnOff to the current light and
 * TurnOn to the next one, wrapping to the first after the last.
 */
using UnityEngine;

public class CircusLights : MonoBehaviour
{
    public float interval;
    public GameObject[] lights;

    private float _timer;
    private int _index;


    private void Start()
    {
        _timer = interval;
        _index = 0;

        // All lights start off, so only lights[0] is lit at first.
        foreach (var light in lights)
        {
            light.Signal("TurnOff");
        }

        if (lights.Length > 0)
        {
            lights[_index].Signal("TurnOn");
        }
    }

    private void Update()
    {
        if (lights.Length > 0)
        {
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                _timer = interval;

                // The post-increment turns off the current light before advancing. With 3 lights,
                // index 2 becomes 3 and wraps to 0.
                lights[_index++].Signal("TurnOff");

                if (_index >= lights.Length)
                {
                    _index = 0;
                }

                lights[_index].Signal("TurnOn");
            }
        }
    }
}
