/*
 * Seven robot states; INIT is the zero and default value.
 */
using UnityEngine;

public enum RobotState {
    INIT,
    JUMP,
    NORMAL,
    ATTACK_INIT,
    ATTACK_IDLE,
    ATTACK,
    ATTACK_END
}
