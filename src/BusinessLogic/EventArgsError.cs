/*
 * Carries an error message to ErrorUpdate handlers; for a stock shortfall PhieuBanHangBO also
 * fills ChiTietSai with the short lines, and leaves it unset for other errors.
 */
using System;
using System.Collections.Generic;
using BRAMETO.Entity;

namespace BRAMETO.BusinessLogic
{
    public class EventArgsError : EventArgs
    {
        private string message;
        private List<ChiTietPhieuBanHangEntity> chiTietSai;

        public List<ChiTietPhieuBanHangEntity> ChiTietSai { get { return chiTietSai; } set { chiTietSai = value; } }
        public string Message { get { return message; } set { message = value; } }

        public EventArgsError(string message)
        {
            this.message = message;
        }
    }
}
