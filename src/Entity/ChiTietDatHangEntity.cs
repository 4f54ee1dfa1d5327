/*
 * Holds one order-detail row as plain get/set properties with no validation, marked serializable
 * so whole instances can be serialized. ChiTietDatHangDAO fills it from reader columns 0 to 11 in
 * property order, leaving a property at its default when its column is null, and writes it back
 * through the insert or update procedure.
 */
using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Đối tượng chi tiết đặt hàng.
    /// </summary>
    [Serializable()]
    public class ChiTietDatHangEntity
    {
        /// <summary>
        /// A key of 0 makes SaveChiTietDatHang insert and then copy the new key from the output
        /// parameter; any other value makes it update the row with this key.
        /// </summary>
        private long maChiTietDH;

        public long MaChiTietDH
        {
            get { return maChiTietDH; }
            set { this.maChiTietDH = value; }
        }
        private long maDH;

        public long MaDH
        {
            get { return maDH; }
            set { this.maDH = value; }
        }
        private long maMH;

        public long MaMH
        {
            get { return maMH; }
            set { this.maMH = value; }
        }
        private int soLuong;

        public int SoLuong
        {
            get { return soLuong; }
            set { this.soLuong = value; }
        }
        private double gia;

        public double Gia
        {
            get { return gia; }
            set { this.gia = value; }
        }
        private int dangShip;

        public int DangShip
        {
            get { return dangShip; }
            set { this.dangShip = value; }
        }
        private int daNhan;

        public int DaNhan
        {
            get { return daNhan; }
            set { this.daNhan = value; }
        }
        private double hKMargin;

        public double HKMargin
        {
            get { return hKMargin; }
            set { this.hKMargin = value; }
        }
        private int maNguoiTao;

        public int MaNguoiTao
        {
            get { return maNguoiTao; }
            set { this.maNguoiTao = value; }
        }
        private DateTime ngayTao;

        public DateTime NgayTao
        {
            get { return ngayTao; }
            set { this.ngayTao = value; }
        }
        private int maNguoiSua;

        public int MaNguoiSua
        {
            get { return maNguoiSua; }
            set { this.maNguoiSua = value; }
        }
        /// <summary>
        /// Saving overwrites this from the procedure's output after both insert and update, while
        /// NgayTao is overwritten only on insert.
        /// </summary>
        private DateTime ngaySua;
		
        public DateTime NgaySua
		{
            get { return ngaySua; }
            set { this.ngaySua = value; }
        }
   }
}
