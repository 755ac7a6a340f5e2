namespace CommonValue
{
    /// <summary>
    /// The state of one play session held by GamePlayManager.state.
    /// </summary>
    public enum GameState
    {
        Play,
        Scene,
        GameOver
    }
}
