/*
 * Plain data record pairing a name with an array of keyvalues strings.
 */
using UnityEngine;

public class InteractableObjectData {
    public string name;
    public string[] keyvalues;
}
