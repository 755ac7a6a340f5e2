/*
 * The state of one play session held by GamePlayManager.state.
 */
namespace CommonValue
{
    public enum GameState
    {
        Play,
        Scene,
        GameOver
    }
}
