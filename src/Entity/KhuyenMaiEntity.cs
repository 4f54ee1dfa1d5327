/*
 * Serializable data holder for a KhuyenMai record: private fields exposed through plain get/set
 * properties, with no validation or other logic.
 */
using System;

namespace BRAMETO.Entity
{
	/// <summary>
	/// KhuyenMai entity class definition. 
	/// </summary>
	[System.Serializable]
	public class KhuyenMaiEntity
	{
		#region private member

		/// <summary>
		/// Key fields are long, while MaNguoiTao and MaNguoiSua are int; all of them default to 0
		/// on construction.
		/// </summary>
		private long maKM;
		/// <summary>
		/// String fields start as string.Empty, so a newly built object returns no null for TenKM
		/// or ChuThich until a caller assigns null.
		/// </summary>
		private string tenKM = string.Empty;
		private long maMH;
		private long maMHKM;
		private int soLuong;
		/// <summary>
		/// TuNgay and DenNgay are nullable, so an unset date stays null; NgayTao and NgaySua are
		/// not nullable and default to DateTime.MinValue.
		/// </summary>
		private DateTime? tuNgay;
		private DateTime? denNgay;
		private string chuThich = string.Empty;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;

		#endregion

		/// <summary>
		/// Khởi tạo <see cref="KhuyenMaiEntity"/> 
		/// class.
		/// </summary>
		public KhuyenMaiEntity()
		{
		}

		#region public properties
		public long MaKM 
		{
			get { return maKM; }
			set { maKM = value; }
		}
		public string TenKM 
		{
			get { return tenKM; }
			set { tenKM = value; }
		}
		public long MaMH 
		{
			get { return maMH; }
			set { maMH = value; }
		}
		public long MaMHKM 
		{
			get { return maMHKM; }
			set { maMHKM = value; }
		}
		public int SoLuong 
		{
			get { return soLuong; }
			set { soLuong = value; }
		}
		public DateTime? TuNgay 
		{
			get { return tuNgay; }
			set { tuNgay = value; }
		}
		public DateTime? DenNgay 
		{
			get { return denNgay; }
			set { denNgay = value; }
		}
		public string ChuThich 
		{
			get { return chuThich; }
			set { chuThich = value; }
		}
		public int MaNguoiTao 
		{
			get { return maNguoiTao; }
			set { maNguoiTao = value; }
		}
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

		#endregion
	}
}
