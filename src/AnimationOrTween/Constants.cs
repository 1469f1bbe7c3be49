namespace AnimationOrTween
{
    /// <summary>
    /// Constants used by Trigger().
    /// </summary>

    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }

    /// <summary>
    /// Constants used by Play().
    /// </summary>

    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
    }

    /// <summary>
    /// Constants used by Play().
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// The sign matches Direction, so -1 means reverse and 1 means forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// For Toggle functionality
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// Toggle is 0, between the two signed directions.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
