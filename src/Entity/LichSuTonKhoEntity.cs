/*
 * Holds one record's values in private fields behind unchecked get/set properties, and is
 * serializable with its field names as its shape.
 */
using System;

namespace BRAMETO.Entity
{    
    /// <summary>
    /// Entity class of <see cref="LichSuTonKhoEntity"/> entity
    /// </summary>
    [Serializable]
    public class LichSuTonKhoEntity
    {
        #region Instance Varables
        private long maLSTK;
		private long maMH;
		/// <summary>
		/// Thang is free text that starts as string.Empty; no format is enforced here.
		/// </summary>
		private string thang = string.Empty;
		private int maKho;
		/// <summary>
		/// DauKy, Nhap, Xuat and CuoiKy are stored independently: setting DauKy 10, Nhap 5 and Xuat
		/// 3 leaves CuoiKy at 0 until a caller assigns it, since nothing here computes it from the
		/// others.
		/// </summary>
		private double dauKy;
		private double nhap;
		private double xuat;
		private double cuoiKy;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;

		#endregion

		#region Constructs Propeties

		/// <summary>
		/// Constructor of the entity
		/// </summary>
		public LichSuTonKhoEntity()
		{
		}

		public long MaLSTK
		{
			set	{	 maLSTK= value ;	 }
			get	{	 return maLSTK;	}
		}
		public long MaMH
		{
			set	{	 maMH= value ;	 }
			get	{	 return maMH;	}
		}
		public string Thang
		{
			set	{	 thang= value ;	 }
			get	{	 return thang;	}
		}
		public int MaKho
		{
			set	{	 maKho= value ;	 }
			get	{	 return maKho;	}
		}
		public double DauKy
		{
			set	{	 dauKy= value ;	 }
			get	{	 return dauKy;	}
		}
		public double Nhap
		{
			set	{	 nhap= value ;	 }
			get	{	 return nhap;	}
		}
		public double Xuat
		{
			set	{	 xuat= value ;	 }
			get	{	 return xuat;	}
		}
		public double CuoiKy
		{
			set	{	 cuoiKy= value ;	 }
			get	{	 return cuoiKy;	}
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
		/// NgaySua keeps DateTime.MinValue until a caller sets it.
		/// </summary>
		public DateTime NgaySua
		{
			set	{	 ngaySua= value ;	 }
			get	{	 return ngaySua;	}
		}

		#endregion
	}
}
