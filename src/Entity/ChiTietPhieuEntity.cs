/*
 * Holds one row of values as plain fields behind get/set properties, with no logic or validation;
 * callers fill it and read it back. It is marked serializable, so its private fields, not the
 * properties, form its serialized shape.
 */
using System;

namespace BRAMETO.Entity
{    
    /// <summary>
    /// Entity class of <see cref="ChiTietPhieuEntity"/> entity
    /// </summary>
    [Serializable]
    public class ChiTietPhieuEntity
    {
        #region Instance Varables
        private long maCTPhieu;
		private long maPhieu;
		private string dienGiai = string.Empty;
		/// <summary>
		/// GiaTri and TyGia are doubles, so a decimal amount such as 0.1 is kept as the nearest
		/// binary value and sums of such values can drift slightly.
		/// </summary>
		private double giaTri;
		private double tyGia;
		private string tKCO = string.Empty;
		private string tKNO = string.Empty;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;

		#endregion

		#region Constructs Propeties

		/// <summary>
		/// Constructor of the entity
		/// </summary>
		public ChiTietPhieuEntity()
		{
		}

		public long MaCTPhieu
		{
			set	{	 maCTPhieu= value ;	 }
			get	{	 return maCTPhieu;	}
		}
		public long MaPhieu
		{
			set	{	 maPhieu= value ;	 }
			get	{	 return maPhieu;	}
		}
		public string DienGiai
		{
			set	{	 dienGiai= value ;	 }
			get	{	 return dienGiai;	}
		}
		public double GiaTri
		{
			set	{	 giaTri= value ;	 }
			get	{	 return giaTri;	}
		}
		public double TyGia
		{
			set	{	 tyGia= value ;	 }
			get	{	 return tyGia;	}
		}
		public string TKCO
		{
			set	{	 tKCO= value ;	 }
			get	{	 return tKCO;	}
		}
		public string TKNO
		{
			set	{	 tKNO= value ;	 }
			get	{	 return tKNO;	}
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
		/// None of the audit values is filled in automatically; NgaySua stays DateTime.MinValue
		/// until a caller sets it.
		/// </summary>
		public DateTime NgaySua
		{
			set	{	 ngaySua= value ;	 }
			get	{	 return ngaySua;	}
		}

		#endregion
	}
}
