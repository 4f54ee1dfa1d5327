/*
 * Serializable data holder with no logic: an int key, a name string and two int/DateTime pairs.
 * Each value sits in a private field and is read or written unchanged through a matching property.
 */
using System;

namespace BRAMETO.Entity
{
	/// <summary>
	/// Summary description for NhaCungCapEntity.
	/// </summary>
	[Serializable]
	public class NhaCungCapEntity 
	{
		#region private members

		private int			maNCC;
		/// <summary>
		/// Starts as String.Empty, so TenNCC reads as empty rather than null until something is
		/// assigned.
		/// </summary>
		private string		tenNCC = String.Empty;
		private int			maNguoiTao;
		/// <summary>
		/// DateTime fields that are never assigned hold DateTime.MinValue.
		/// </summary>
		private DateTime	ngayTao;
		private int			maNguoiSua;
		private DateTime	ngaySua;
		#endregion	

		public NhaCungCapEntity()
		{
		}
		#region Public Properties 


		public int MaNCC
		{
			get{ return maNCC;}
			set{ maNCC = value;}
		}

		public string TenNCC
		{
			get{ return tenNCC;}
			set{ tenNCC = value;}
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
