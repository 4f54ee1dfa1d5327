/*
 * Carries a message and one ChiTietPhieuBanHangEntity to AfterUpdateChiTiet handlers;
 * PhieuBanHangBO raises it after saving each line and after writing that line's accounting
 * entries.
 */
using System;
using BRAMETO.Entity;

namespace BRAMETO.BusinessLogic
{
    public class EventArgsChiTiet : EventArgs
    {
        private string message;
        private ChiTietPhieuBanHangEntity chiTiet;

        public string Message { get { return message; } set { message = value; } }
        public ChiTietPhieuBanHangEntity ChiTiet { get { return chiTiet; } set { chiTiet = value; } }

        public EventArgsChiTiet(string message, ChiTietPhieuBanHangEntity chiTiet)
        {
            this.message = message;
            this.chiTiet = chiTiet;
        }
    }
}
