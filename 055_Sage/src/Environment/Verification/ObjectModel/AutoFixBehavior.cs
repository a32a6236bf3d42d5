namespace Sage.Environment.Verification.ObjectModel
{
    /// <summary>
    ///     Whether the host runs a fixer without asking (<see cref="AutoFix" />, also named <see cref="AutomaticFix" />).
    /// </summary>
    public enum AutoFixBehavior
    {
        AskUser = 0,
        AutoFix = 1,
        AutomaticFix = AutoFix
    }
}
