/*
 * Parameterless callback type signalling that UI state changed; no details are passed.
 */
namespace Entry.TestBase.Test01
{
    public delegate void UIStateChanged();
}
