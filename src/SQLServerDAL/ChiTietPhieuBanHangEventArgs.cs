/*
 * Two EventArgs types for sale-detail notifications: EventArgsChiTiet pairs a message with one
 * ChiTietPhieuBanHangEntity, and EventArgsError carries a message plus a list of entities that can
 * be attached after construction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BRAMETO.Entity;
using SqlHelper = BRAMETO.Common.SqlHelper;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
    public class EventArgsChiTiet : EventArgs
    {
        private string message;
        private ChiTietPhieuBanHangEntity chiTiet;
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        public ChiTietPhieuBanHangEntity ChiTiet
        {
            get { return chiTiet; }
            set { chiTiet = value; }
        }
        /// <summary>
        /// Both values are stored as given, and null is accepted for either.
        /// </summary>
        public EventArgsChiTiet(string message, ChiTietPhieuBanHangEntity chiTiet)
        {
            this.message = message;
            this.chiTiet = chiTiet;
        }
    }

    public class EventArgsError : EventArgs
    {
        private string message;
        private List<ChiTietPhieuBanHangEntity> chiTietSai;
        public List<ChiTietPhieuBanHangEntity> ChiTietSai
        {
            get { return chiTietSai; }
            set { chiTietSai = value; }
        }
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        /// <summary>
        /// Only the message is set here; ChiTietSai stays null until a caller assigns a list, so
        /// readers must check it for null.
        /// </summary>
        public EventArgsError(string message)
        {
            this.message = message;
        }
    }
}
