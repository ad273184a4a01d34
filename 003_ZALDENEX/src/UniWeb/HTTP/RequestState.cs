/*
 * Names three request states, numbered 0 to 2 in declaration order.
 */
namespace UniWeb.HTTP
{
    public enum RequestState
    {
        Waiting,
        Reading,
        Done
    }
}
