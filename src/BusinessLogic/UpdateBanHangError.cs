/*
 * Delegate type for handlers that take a sender and an EventArgsError.
 */
namespace BRAMETO.BusinessLogic
{
    public delegate void UpdateBanHangError(object sender, EventArgsError e);
}
