/*
 * Delegate type for handlers that take a sender and an EventArgsChiTiet.
 */
namespace BRAMETO.BusinessLogic
{
    public delegate void UpdateChiTietComplete(object sender, EventArgsChiTiet e);
}
