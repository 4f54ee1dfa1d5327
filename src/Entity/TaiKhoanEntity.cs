/*
 * Holds one record's values in serializable private fields behind unchecked get/set properties.
 */
using System;

namespace BRAMETO.Entity
{    
    /// <summary>
    /// Entity class of <see cref="TaiKhoanEntity"/> entity
    /// </summary>
    [Serializable]
    public class TaiKhoanEntity
    {
        #region Instance Varables
        /// <summary>
        /// MaTK is a string key here, starting as string.Empty, unlike the long MaTK in
        /// TonKhoEntity; the two do not convert into each other implicitly.
        /// </summary>
        private string maTK = string.Empty;
		private string tenTK = string.Empty;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;

		#endregion

		#region Constructs Propeties

		/// <summary>
		/// Constructor of the entity
		/// </summary>
		public TaiKhoanEntity()
		{
		}

		public string MaTK
		{
			set	{	 maTK= value ;	 }
			get	{	 return maTK;	}
		}
		public string TenTK
		{
			set	{	 tenTK= value ;	 }
			get	{	 return tenTK;	}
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
		/// NgaySua stays DateTime.MinValue until a caller sets it.
		/// </summary>
		public DateTime NgaySua
		{
			set	{	 ngaySua= value ;	 }
			get	{	 return ngaySua;	}
		}

		#endregion
	}
}
