/*
 * Serializable data holder behind get/set properties: a long key, a name string, four int fields
 * and two DateTime fields, none of which is validated when set.
 */
using System;
namespace BRAMETO.Entity
{ 	
	#region TuyenEntity
	[Serializable]
	public class TuyenEntity
	{
		public TuyenEntity() 
		{
		}

        #region Private Properties
 		/// <summary>
 		/// Declared long while every other key field here is int, so code that copies it into an
 		/// int must handle values above int.MaxValue (2,147,483,647).
 		/// </summary>
 		private long maTuyen ;
		private string tenTuyen = string.Empty;
		private int maNhanVien ;
		private int maNhomTuyen ;
		private int maNguoiTao ;
		/// <summary>
		/// DateTime fields that are never set hold DateTime.MinValue.
		/// </summary>
		private DateTime ngayTao;
		private int maNguoiSua ;
		private DateTime ngaySua;

        #endregion
		
		#region Public Properties
		
		public long MaTuyen
		{
			set { maTuyen = value; }
			get { return maTuyen; }
		}

		public string TenTuyen
		{
			set { tenTuyen = value; }
			get { return tenTuyen; }
        }

		public int MaNhanVien
		{
			set { maNhanVien = value; }
			get { return maNhanVien; }
		}

		public int MaNhomTuyen
		{
			set { maNhomTuyen = value; }
			get { return maNhomTuyen; }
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
