/*
 * Each Turn message hides the current object in states and shows the next, cycling through them;
 * with 3 states, index 2 wraps to 0.
 */
using UnityEngine;

public class Mobile : MonoBehaviour
{
    public GameObject[] states;

    private int _state;


    public void Msg_Turn(Player player)
    {
        states[_state].SetActive(false);

        if (++_state >= states.Length)
        {
            _state = 0;
        }

        states[_state].SetActive(true);
    }

    private void Start()
    {
        _state = 0;
    }
}
