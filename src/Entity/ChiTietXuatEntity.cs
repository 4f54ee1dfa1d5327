/*
 * Serializable data holder for one row with three long keys, a double quantity and creator and
 * modifier stamps. Properties read and write their backing fields with no validation, so any
 * value, including negative keys or quantities, is stored as given. A new instance starts at zero
 * for every number and DateTime.MinValue for both dates until a caller sets them.
 */
using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// Lets the runtime's serializers copy the object by its private fields, so renaming a field
    /// changes the serialized shape.
    /// </summary>
    [Serializable]
    public class ChiTietXuatEntity
    {
        #region ủđ
        private long maChiTietXuat;
        private long maXuat;
        private long maMH;
        private double sL;
        private int maNguoiTao;
        private DateTime ngayTao;
        private int maNguoiSua;
        private DateTime ngaySua;
        #endregion

        #region Properties
        /// <summary>
        /// Leaves every field at its default; nothing here marks the object as new or saved.
        /// </summary>
        public ChiTietXuatEntity()
        {
        }

        public long MaChiTietXuat
        {
            get
            {
                return maChiTietXuat;
            }
            set
            {
                maChiTietXuat = value;
            }
        }

        public long MaXuat
        {
            get
            {
                return maXuat;
            }
            set
            {
                maXuat = value;
            }
        }

        public long MaMH
        {
            get
            {
                return maMH;
            }
            set
            {
                maMH = value;
            }
        }

        /// <summary>
        /// Stored as a double, so fractional amounts are kept and no rounding is applied here.
        /// </summary>
        public double SL
        {
            get
            {
                return sL;
            }
            set
            {
                sL = value;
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

        /// <summary>
        /// Reads as DateTime.MinValue when never set, which a caller could write to a database as a
        /// real date.
        /// </summary>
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
        #endregion
    }
}
