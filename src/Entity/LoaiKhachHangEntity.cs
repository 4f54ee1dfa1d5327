/*
 * Is the record type LoaiKhachHangBO returns from its select and get calls and hands to
 * SaveLoaiKhachHang; it is just serializable fields behind unchecked properties.
 */
using System;

namespace BRAMETO.Entity
{    
    /// <summary>
    /// Entity class of <see cref="LoaiKhachHangEntity"/> entity
    /// </summary>
    [Serializable]
    public class LoaiKhachHangEntity
    {
        #region Instance Varables
        private int maLoaiKH;
		/// <summary>
		/// TenLoaiKH starts as string.Empty, but its setter accepts null.
		/// </summary>
		private string tenLoaiKH = string.Empty;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;

		#endregion

		#region Constructs Propeties

		/// <summary>
		/// Constructor of the entity
		/// </summary>
		public LoaiKhachHangEntity()
		{
		}

		/// <summary>
		/// A new instance has MaLoaiKH 0 and NgayTao DateTime.MinValue until a caller sets them.
		/// </summary>
		public int MaLoaiKH
		{
			set	{	 maLoaiKH= value ;	 }
			get	{	 return maLoaiKH;	}
		}
		public string TenLoaiKH
		{
			set	{	 tenLoaiKH= value ;	 }
			get	{	 return tenLoaiKH;	}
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
		public DateTime NgaySua
		{
			set	{	 ngaySua= value ;	 }
			get	{	 return ngaySua;	}
		}

		#endregion
	}
}
