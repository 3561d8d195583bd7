// States of GameEngine.ToState/InState. STATE_WAIT is the board being built row by row (Update, state 1).
public class EngineState
{
	public const int STATE_WAIT = 1;
}
