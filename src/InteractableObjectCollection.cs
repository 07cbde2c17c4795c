/*
 * Serializable wrapper around an array of InteractableObjectData records.
 */
using UnityEngine;

[System.Serializable]
public class InteractableObjectCollection {
    public InteractableObjectData[] interactableObjectsData;
}
