/*
 * Stand-in for the outside type library POS_DFS2, which the ICS_EP_08 driver's callers know but
 * which can't be had here. It holds only the enums and members the driver uses.
 */
namespace POS_DFS2
{
    /// <summary>
    /// Payment forms; the value + 1 is the ICS payment form number.
    /// </summary>
    public enum FPS_DFS_PAYMENT_TYPE
    {
        FPS_DFS_ALL = 0,
        FPS_DFS_CASH = 3,
        FPS_DFS_CERT = 4,
        FPS_DFS_DCARD = 5
    }

    /// <summary>
    /// Result codes of the int-returning driver members.
    /// </summary>
    public enum CSErrors
    {
        SUCCESS = 0,
        FAILURE = 1
    }
}
