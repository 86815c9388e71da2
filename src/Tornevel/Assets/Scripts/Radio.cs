/*
 * Plays random clips one after another with a wait of interval seconds between them, and toggles
 * between silent and full volume. Playback and clip changes continue while it is silent.
 */
using UnityEngine;

public class Radio : MonoBehaviour
{
    public AudioSource source;
    public AudioClip[] clips;
    public float interval;

    private bool _state;
    private int _index;
    private float _timer;

    public void Msg_Toggle(Player player)
    {
        _state = !_state;

        if (_state)
        {
            source.volume = 1;
        }
        else
        {
            source.volume = 0;
        }
    }

    private void Start()
    {
        _state = false;
        _timer = interval;
        source.volume = 0;

        if (clips.Length != 0)
        {
            // The random starting index only serves to keep the first clip played from being that
            // index.
            _index = Random.Range(0, clips.Length);
        }
    }

    private void Update()
    {
        if (clips.Length != 0 && !source.isPlaying)
        {
            // The wait counts only while the source is stopped, so the first clip starts interval
            // seconds after Start.
            if (_timer > 0)
            {
                _timer -= Time.deltaTime;
                return;
            }
            
            var newindex = Random.Range(0, clips.Length);
            // A new clip always differs from the last one, unless there is only one clip; that
            // case is excluded so the loop cannot run forever.
            while (newindex == _index && clips.Length > 1)
            {
                newindex = Random.Range(0, clips.Length);
            }

            _index = newindex;
            _timer = interval;

            source.clip = clips[_index];
            source.Play();
        }
    }
}
