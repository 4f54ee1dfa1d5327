/*
 * Delegate type for handlers that take a sender and plain EventArgs.
 */
using System;

namespace BRAMETO.BusinessLogic
{
    public delegate void UpdateBanHangComplete(object sender, EventArgs e);
}
