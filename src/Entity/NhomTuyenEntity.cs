/*
 * Serializable data holder whose private fields sit behind get/set properties that do no checking.
 * It has four int fields, one string and two DateTime fields, and keeps whatever a caller assigns,
 * including zero or null.
 */
using System;
namespace BRAMETO.Entity
{ 	
	#region NhomTuyenEntity
	[Serializable]
	public class NhomTuyenEntity
	{
		public NhomTuyenEntity() 
		{
		}

        #region Private Properties
 		private int maNhomTuyen ;
		/// <summary>
		/// Starts as an empty string, so a new instance reads back an empty name rather than null.
		/// </summary>
		private string tenNhomTuyen = string.Empty;
		private int maNhomTuyenCha ;
		private int maNguoiTao ;
		private DateTime ngayTao;
		private int maNguoiSua ;
		private DateTime ngaySua;

        #endregion
		
		#region Public Properties
		
		public int MaNhomTuyen
		{
			set { maNhomTuyen = value; }
			get { return maNhomTuyen; }
		}

		public string TenNhomTuyen
		{
			set { tenNhomTuyen = value; }
			get { return tenNhomTuyen; }
		}

		public int MaNhomTuyenCha
		{
			set { maNhomTuyenCha = value; }
			get { return maNhomTuyenCha; }
		}

		public int MaNguoiTao
		{
			set { maNguoiTao = value; }
			get { return maNguoiTao; }
		}

		public DateTime NgayTao
		{
			set { ngayTao = value; }
			get { return ngayTao; }
		}

		public int MaNguoiSua
		{
			set { maNguoiSua = value; }
			get { return maNguoiSua; }
		}

		public DateTime NgaySua
		{
			set { ngaySua = value; }
			get { return ngaySua; }
        }
		#endregion
	}
	#endregion 
}
