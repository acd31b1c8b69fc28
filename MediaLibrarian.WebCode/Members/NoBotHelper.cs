using AjaxControlToolkit;
using MediaLibrarianCore;

/// <summary>
/// Explains the outcome of a NoBot check to the visitor.
/// </summary>
public static class NoBotHelper
{
    /// <summary>
    /// Why the check failed (texts "NoBot_{state}" of the group NoBotHelper); empty when it
    /// passed.
    /// </summary>
    public static string GetNoBotErrorExplanation(NoBotState state)
    {
        return state == NoBotState.Valid ? string.Empty : TH.Translate("NoBotHelper", "NoBot_" + state);
    }
}
