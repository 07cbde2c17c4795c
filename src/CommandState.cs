/// <summary>
/// Command lifecycle states; the objects here test for FINISH and then reset to WAITING_TO_ENTER.
/// </summary>
public enum CommandState {
    INIT,
    WAITING_TO_ENTER,
    RUNNING,
    FINISH,
    WRONG_COMMAND,
    DESTROY
}
