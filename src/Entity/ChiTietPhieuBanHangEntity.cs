/*
 * Holds one line of a sales slip as plain get/set properties, with a Clone that copies every
 * property into a new instance.
 */
using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Serializable so instances can pass through .NET serialization; every field is a value type
    /// or a string, so all state is included.
    /// </summary>
    [Serializable]
    public class ChiTietPhieuBanHangEntity : ICloneable
    {
        private long maCTPhieuBH;
        private long maPhieuBH;
        private long maMH;
        private int maKho;
        private int maGia;
        /// <summary>
        /// Prices, quantities, tax and discount are doubles, so sums carry binary floating-point
        /// rounding; for example, 0.1 + 0.2 is not exactly 0.3.
        /// </summary>
        private double gia;
        private int maDVT;
        private double sLDat;
        private double sLBan;
        private double vAT;
        private double tax;
        private int loaiCK;
        private double chietKhau;
        private long maCTKM;
        private int maNguoiTao;
        private DateTime ngayTao;
        private int maNguoiSua;
        private DateTime ngaySua;
        /// <summary>
        /// Only these three fields start with explicit values, empty strings and zero. The rest
        /// keep their type defaults until set, and for the DateTime fields that default is
        /// DateTime.MinValue.
        /// </summary>
        private string tenMH = string.Empty;
        private string tenKho = string.Empty;
        private double tongTien = 0;

        public ChiTietPhieuBanHangEntity()
        {
        }

        public string TenMH
        {
            get { return tenMH; }
            set { tenMH = value; }
        }
        public string TenKho
        {
            get { return tenKho; }
            set { tenKho = value; }
        }
        public double TongTien
        {
            get { return tongTien; }
            set { tongTien = value; }
        }

        /// <summary>
        /// Builds the copy by assigning each property one by one, so a property added to the class
        /// must also be added here, or the copy holds its default. All members are value types or
        /// strings, so the copy shares no mutable state with the source.
        /// </summary>
        public Object Clone()
        {
            ChiTietPhieuBanHangEntity obj = new ChiTietPhieuBanHangEntity(); 
            obj.ChietKhau = this.ChietKhau;
            obj.Gia = this.Gia;
            obj.MaCTKM = this.MaCTKM;
            obj.MaCTPhieuBH = this.MaCTPhieuBH;
            obj.MaDVT = this.MaDVT;
            obj.MaGia = this.MaGia;
            obj.MaKho = this.maKho;
            obj.MaMH = this.MaMH;
            obj.MaNguoiSua = this.MaNguoiSua;
            obj.MaNguoiTao = this.MaNguoiTao;
            obj.MaPhieuBH = this.MaPhieuBH;
            obj.NgaySua = this.NgaySua;
            obj.NgayTao = this.NgayTao;
            obj.SLBan = this.SLBan;
            obj.SLDat = this.SLDat;
            obj.Tax = this.Tax;
            obj.TenMH = this.TenMH;
            obj.TenKho = this.TenKho;
            obj.TongTien = this.TongTien;
            obj.VAT = this.VAT;
            obj.LoaiCK = this.LoaiCK;
            obj.ChietKhau = this.ChietKhau;
           

            // The return type is Object to satisfy ICloneable, so callers cast the result back to
            // ChiTietPhieuBanHangEntity.
            return (ChiTietPhieuBanHangEntity)obj;
        }

        public long MaCTPhieuBH
        {
            get { return maCTPhieuBH; }
            set { maCTPhieuBH = value; }
        }
        public long MaPhieuBH
        {
            get { return maPhieuBH; }
            set { maPhieuBH = value; }
        }
        public long MaMH
        {
            get { return maMH; }
            set { maMH = value; }
        }
        public int MaKho
        {
            get { return maKho; }
            set { maKho = value; }
        }
        public int MaGia
        {
            get { return maGia; }
            set { maGia = value; }
        }
        public double Gia
        {
            get { return gia; }
            set { gia = value; }
        }
        public int MaDVT
        {
            get { return maDVT; }
            set { maDVT = value; }
        }
        public double SLDat
        {
            get { return sLDat; }
            set { sLDat = value; }
        }
        public double SLBan
        {
            get { return sLBan; }
            set { sLBan = value; }
        }
        public double VAT
        {
            get { return vAT; }
            set { vAT = value; }
        }
        public double Tax
        {
            get { return tax; }
            set { tax = value; }
        }
        /// <summary>
        /// A plain int with no range check here; this class does not define what each value means.
        /// </summary>
        public int LoaiCK
        {
            get { return loaiCK;}
            set { loaiCK = value; }
        }
        public double ChietKhau
        {
            get { return chietKhau; }
            set { chietKhau = value; }
        }
        public long MaCTKM
        {
            get { return maCTKM; }
            set { maCTKM = value; }
        }
        public int MaNguoiTao
        {
            get { return maNguoiTao; }
            set { maNguoiTao = value; }
        }
        /// <summary>
        /// An unset NgayTao or NgaySua holds DateTime.MinValue, which lies below the earliest value
        /// SQL Server's datetime type accepts.
        /// </summary>
        public DateTime NgayTao
        {
            get { return ngayTao; }
            set { ngayTao = value; }
        }
        public int MaNguoiSua
        {
            get { return maNguoiSua; }
            set { maNguoiSua = value; }
        }
        public DateTime NgaySua
        {
            get { return ngaySua; }
            set { ngaySua = value; }
        }
    }
}
