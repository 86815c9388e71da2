/*
 * Keeps the list of trigger colliders currently touching this object, ignoring layers 9 and 11,
 * and reports whether there are any or whether a given object is among them. The list exists only
 * after Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class OverlapChecker : MonoBehaviour
{
    private List<Collider> _colliders;


    public bool IsOverlapping()
    {
        return _colliders.Count > 0;
    }

    public bool Contains(GameObject go)
    {
        foreach (var c in _colliders)
        {
            if (go == c.gameObject)
            {
                return true;
            }
        }

        return false;
    }

    private void OnTriggerEnter(Collider other)
    {
        switch (other.gameObject.layer) {
        
        case 9:
        case 11:
        break;

        default:

        // The Contains check stops a collider that enters twice from being listed twice.
        if (!_colliders.Contains(other))
        {
            _colliders.Add(other);
        }
        break;
        
        }
    }

    private void OnTriggerExit(Collider other)
    {
        _colliders.Remove(other);
    }

    private void Start()
    {
        _colliders = new List<Collider>();
    }
}
