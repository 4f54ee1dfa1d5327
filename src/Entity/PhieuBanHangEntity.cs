/*
 * A serializable holder for one record's ids, dates, amounts, rate and text, with plain get/set
 * properties and no validation. Besides the ids it has name fields that callers fill alongside
 * them. Clone copies every property into a new instance, so a caller can edit the copy and leave
 * the original untouched.
 */
using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Every field is a primitive, a DateTime or a string, so .NET serialization can write an
    /// instance without further setup.
    /// </summary>
    [Serializable]
    public class PhieuBanHangEntity : ICloneable
    {
        private long maPhieuBH;
        /// <summary>
        /// Text fields start as empty strings, not null, so a fresh instance reads non-null text
        /// until a caller assigns null.
        /// </summary>
        private string code = string.Empty;
        /// <summary>
        /// Date fields start at DateTime.MinValue and numeric fields at zero until they are set.
        /// </summary>
        private DateTime ngay;
        private int maNguoiLap;
        private long maKH;
        private string moTa = string.Empty;
        private int maTienTe;
        /// <summary>
        /// Stored as double, so rates and amounts carry binary floating-point rounding.
        /// </summary>
        private double tyGia;
        private int maNguoiTao;
        private DateTime ngayTao;
        private int maNguoiSua;
        private DateTime ngaySua;
        private double mua;
        private double no;
        private string ten = string.Empty;
        private string tenKH = string.Empty;
        public PhieuBanHangEntity()
        {

        }
        public long MaPhieuBH
        {
            get
            {
                return maPhieuBH;
            }
            set
            {
                maPhieuBH = value;
            }
        }
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public DateTime Ngay
        {
            get
            {
                return ngay;
            }
            set
            {
                ngay = value;
            }
        }
        public int MaNguoiLap
        {
            get
            {
                return maNguoiLap;
            }
            set
            {
                maNguoiLap = value;
            }
        }
        public long MaKH
        {
            get
            {
                return maKH;
            }
            set
            {
                maKH = value;
            }
        }
        public string MoTa
        {
            get
            {
                return moTa;
            }
            set
            {
                moTa = value;
            }
        }
        public int MaTienTe
        {
            get
            {
                return maTienTe;
            }
            set
            {
                maTienTe = value;
            }
        }
        public double TyGia
        {
            get
            {
                return tyGia;
            }
            set
            {
                tyGia = value;
            }
        }
        public int MaNguoiTao
        {
            get
            {
                return maNguoiTao;
            }
            set
            {
                maNguoiTao = value;
            }
        }
        public DateTime NgayTao
        {
            get
            {
                return ngayTao;
            }
            set
            {
                ngayTao = value;
            }
        }
        public int MaNguoiSua
        {
            get
            {
                return maNguoiSua;
            }
            set
            {
                maNguoiSua = value;
            }
        }
        public DateTime NgaySua
        {
            get
            {
                return ngaySua;
            }
            set
            {
                ngaySua = value;
            }
        }
        public double Mua
        {
            get
            {
                return mua;
            }
            set
            {
                mua = value;
            }
        }
        public double No
        {
            get
            {
                return no;
            }
            set
            {
                no = value;
            }
        }
        public string Ten
        {
            get
            {
                return ten;
            }
            set
            {
                ten = value;
            }
        }
        public string TenKH
        {
            get
            {
                return tenKH;
            }
            set
            {
                tenKH = value;
            }
        }
        /// <summary>
        /// Copies all sixteen properties. Each is a value type or a string, and a string cannot
        /// change in place, so the copy shares nothing editable with the original. A property added
        /// to the class must also be added here, or the clone keeps that property's default.
        /// </summary>
        public object Clone()
        {
            // Built through the parameterless constructor, so its string fields start empty before
            // they are overwritten below.
            PhieuBanHangEntity clone = new PhieuBanHangEntity();
            clone.Code = this.Code;
            clone.MaKH = this.MaKH;
            clone.MaNguoiLap = this.MaNguoiLap;
            clone.MaNguoiSua = this.MaNguoiSua;
            clone.MaNguoiTao = this.MaNguoiTao;
            // The key is copied as well, so the clone carries the original's identity and not a
            // zero key.
            clone.MaPhieuBH = this.MaPhieuBH;
            clone.MaTienTe = this.MaTienTe;
            clone.MoTa = this.MoTa;
            clone.Mua = this.Mua;
            clone.Ngay = this.Ngay;
            clone.NgaySua = this.NgaySua;
            clone.NgayTao = this.NgayTao;
            clone.No = this.No;
            clone.Ten = this.Ten;
            clone.TenKH = this.TenKH;
            clone.TyGia = this.TyGia;
            return clone;
        }
    }
}
