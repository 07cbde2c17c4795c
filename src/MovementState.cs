/*
 * Two movement targets, PLAYER or CAMERA; PLAYER is the default.
 */
using UnityEngine;

public enum MovementState {
    PLAYER,
    CAMERA
}
