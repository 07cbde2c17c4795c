/*
 * Three boiler states; INIT is the zero and default value.
 */
using UnityEngine;

public enum BoilerState {
    INIT,
    BROKE,
    NORMAL
}
