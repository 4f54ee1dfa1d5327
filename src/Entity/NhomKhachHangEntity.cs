/*
 * Serializable data holder with no logic: an int key, a name string, a second int MaNhomKHCha, and
 * two int/DateTime pairs. Each is passed through a get/set property unchanged.
 */
using System;

namespace BRAMETO.Entity
{
	/// <summary>
	/// Summary description for NhomKhachHangEntity.
	/// </summary>
	[Serializable]
	public class NhomKhachHangEntity 
	{
		#region private members

		private int			maNhomKH;
		/// <summary>
		/// Defaults to String.Empty, so TenNhomKH is not null unless null is assigned.
		/// </summary>
		private string		tenNhomKH = String.Empty;
		/// <summary>
		/// Plain int that defaults to 0. Nothing here checks it against MaNhomKH or any other
		/// value.
		/// </summary>
		private int			maNhomKHCha;
		private int			maNguoiTao;
		private DateTime	ngayTao;
		private int			maNguoiSua;
		private DateTime	ngaySua;
		#endregion	

		public NhomKhachHangEntity()
		{
		}
		#region Public Properties 


		public int MaNhomKH
		{
			get{ return maNhomKH;}
			set{ maNhomKH = value;}
		}

		public string TenNhomKH
		{
			get{ return tenNhomKH;}
			set{ tenNhomKH = value;}
		}

		public int MaNhomKHCha
		{
			get{ return maNhomKHCha;}
			set{ maNhomKHCha = value;}
		}

		public int MaNguoiTao
		{
			get{ return maNguoiTao;}
			set{ maNguoiTao = value;}
		}

		public System.DateTime NgayTao
		{
			get{ return ngayTao;}
			set{ ngayTao = value;}
		}

		public int MaNguoiSua
		{
			get{ return maNguoiSua;}
			set{ maNguoiSua = value;}
		}

		public System.DateTime NgaySua
		{
			get{ return ngaySua;}
			set{ ngaySua = value;}
		}



		#endregion
	}
}
