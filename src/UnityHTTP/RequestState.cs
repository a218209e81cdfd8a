/*
 * Declares a parameterless change-notification delegate and three request progress states.
 */
namespace UnityHTTP
{
    public delegate void ContentsChangedDelegate();

    public enum RequestState
    {
        Waiting,
        Reading,
        Done
    }
}
