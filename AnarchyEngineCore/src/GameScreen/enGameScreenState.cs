namespace AnarchyEngine.Core.GameScreen
{
    /// <summary>
    /// The states of a game screen. Hidden is the default, so a screen whose content is still
    /// loading is neither updated nor drawn. The game's screens name the same states in their
    /// own words; those names are aliases of the engine's values.
    /// </summary>
    public enum enGameScreenState
    {
        Hidden = 0,
        FadeIn,
        Active,
        FadeOut,
        Done,
        Paused,

        // loaded, waiting to fade in
        loaded = FadeIn,
        Loaded = FadeIn,
        PRELOADSCREEN = FadeIn,
        Visible = FadeIn,
        Entering = FadeIn,

        // running
        active = Active,
        RUNNING = Active,

        // leaving
        closing = FadeOut,
        Loading = FadeOut,
        PENDING_NEW_SCREEN = FadeOut,
        UnLoading = FadeOut,
        Leaving = FadeOut,
        Finished = FadeOut,
        Dead = FadeOut,
        Close = FadeOut,

        // paused
        WaitingForReturn = Paused,
    }
}
