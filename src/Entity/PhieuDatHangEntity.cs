/*
 * Holds one record's values as serializable private fields behind get/set properties with no
 * validation or derived values.
 */
using System;

namespace BRAMETO.Entity
{    
    /// <summary>
    /// Entity class of <see cref="PhieuDatHangEntity"/> entity
    /// </summary>
    [Serializable]
    public class PhieuDatHangEntity
    {
        #region Instance Varables
        private long maDH;
		/// <summary>
		/// NgayDH and NgayTao are separate fields, so setting one never updates the other; both
		/// start at DateTime.MinValue.
		/// </summary>
		private DateTime ngayDH;
		private string code = string.Empty;
		/// <summary>
		/// MaNguoiLap is an int identifier, while NguoiNhan, Dealer and ShipTo are free text that
		/// start as string.Empty but accept null through their setters.
		/// </summary>
		private int maNguoiLap;
		private string nguoiNhan = string.Empty;
		private string dealer = string.Empty;
		private string shipTo = string.Empty;
		private string ghiChu = string.Empty;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;

		#endregion

		#region Constructs Propeties

		/// <summary>
		/// Constructor of the entity
		/// </summary>
		public PhieuDatHangEntity()
		{
		}

		public long MaDH
		{
			set	{	 maDH= value ;	 }
			get	{	 return maDH;	}
		}
		public DateTime NgayDH
		{
			set	{	 ngayDH= value ;	 }
			get	{	 return ngayDH;	}
		}
		/// <summary>
		/// Code is a string with no format or uniqueness check in this class, so two instances can
		/// carry the same Code.
		/// </summary>
		public string Code
		{
			set	{	 code= value ;	 }
			get	{	 return code;	}
		}
		public int MaNguoiLap
		{
			set	{	 maNguoiLap= value ;	 }
			get	{	 return maNguoiLap;	}
		}
		public string NguoiNhan
		{
			set	{	 nguoiNhan= value ;	 }
			get	{	 return nguoiNhan;	}
		}
		public string Dealer
		{
			set	{	 dealer= value ;	 }
			get	{	 return dealer;	}
		}
		public string ShipTo
		{
			set	{	 shipTo= value ;	 }
			get	{	 return shipTo;	}
		}
		public string GhiChu
		{
			set	{	 ghiChu= value ;	 }
			get	{	 return ghiChu;	}
		}
		public int MaNguoiTao
		{
			set	{	 maNguoiTao= value ;	 }
			get	{	 return maNguoiTao;	}
		}
		public DateTime NgayTao
		{
			set	{	 ngayTao= value ;	 }
			get	{	 return ngayTao;	}
		}
		public int MaNguoiSua
		{
			set	{	 maNguoiSua= value ;	 }
			get	{	 return maNguoiSua;	}
		}
		/// <summary>
		/// NgaySua is never set automatically.
		/// </summary>
		public DateTime NgaySua
		{
			set	{	 ngaySua= value ;	 }
			get	{	 return ngaySua;	}
		}

		#endregion
	}
}
