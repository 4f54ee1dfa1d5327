/*
 * Declares three delegate signatures, each taking a sender plus its own event-argument type.
 */
using System;
namespace BRAMETO.SQLServerDAL
{
    public delegate void UpdateBanHangComplete(object sender, EventArgs e);
    public delegate void UpdateBanHangError(object sender, EventArgsError e);

    public delegate void UpdateChiTietComplete(object sender, EventArgsChiTiet e);
}
