/*
 * Serializable data holder with a long key, two int codes, a double and two int/DateTime pairs;
 * each property reads or writes its backing field directly, with no validation, so any value,
 * including zero or a negative number, is accepted.
 */
using System;

namespace BRAMETO.Entity
{
    [Serializable]
    public class QuyDoiDVTEntity
    {
        public QuyDoiDVTEntity() { }

        #region Properties
        private long maQuyDoi = 0;
        private int maDVT1 = 0;
        private int maDVT2 = 0;
        private double tyLeQuyDoi = 0;
        private int maNguoiTao = 0;
        /// <summary>
        /// new DateTime() equals DateTime.MinValue, so an unset date reads as that value rather
        /// than null, since a DateTime cannot hold null.
        /// </summary>
        private DateTime ngayTao = new DateTime();
        private int maNguoiSua = 0;
        private DateTime ngaySua = new DateTime();
        
        public long MaQuyDoi
		{
			get { return this.maQuyDoi; }
			set { this.maQuyDoi = value; }
		}
        
        public int MaDVT1
		{
			get { return this.maDVT1; }
			set { this.maDVT1 = value; }
		}
        
        public int MaDVT2
		{
			get { return this.maDVT2; }
			set { this.maDVT2 = value; }
		}
        
        public double TyLeQuyDoi
		{
			get { return this.tyLeQuyDoi; }
			set { this.tyLeQuyDoi = value; }
		}
        
        public int MaNguoiTao
		{
			get { return this.maNguoiTao; }
			set { this.maNguoiTao = value; }
		}
        
        public DateTime NgayTao
		{
			get { return this.ngayTao; }
			set { this.ngayTao = value; }
		}
        
        public int MaNguoiSua
		{
			get { return this.maNguoiSua; }
			set { this.maNguoiSua = value; }
		}
        
        public DateTime NgaySua
		{
			get { return this.ngaySua; }
			set { this.ngaySua = value; }
		}
		#endregion
    }
}
