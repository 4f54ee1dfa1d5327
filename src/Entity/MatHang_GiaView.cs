/*
 * Serializable flat holder for one price row of a MatHang that pairs the numeric ids MaGia and
 * MaTienTe with the text fields TenGia and TenTienTe; every field starts at 0 or string.Empty, and
 * the properties only get and set them.
 */
using System;

namespace BRAMETO.Entity
{
	/// <summary>
	/// Summary description for MatHang_GiaView
	/// </summary>
	[System.Serializable]
	public class MatHang_GiaView
	{
		private long maMHGia = 0;
		private long maMH = 0;
		private string tenGia = string.Empty;
		private int maGia = 0;
		private string tenTienTe = string.Empty;
		private int maTienTe = 0;
		/// <summary>
		/// Gia is a double, so prices stored here carry binary floating-point rounding.
		/// </summary>
		private double gia = 0;
		public MatHang_GiaView()
		{}

		public long MaMHGia
		{
			get { return maMHGia; }
			set { maMHGia = value; }
		}

		public long MaMH 
		{
			get { return maMH; }
			set { maMH = value; }
		}
		public int MaGia 
		{
			get { return maGia; }
			set { maGia = value; }
		}
		public string TenGia 
		{
			get { return tenGia; }
			set { tenGia = value; }
		}

		public int MaTienTe 
		{
			get { return maTienTe; }
			set { maTienTe = value; }
		}
		public string TenTienTe 
		{
			get { return tenTienTe; }
			set { tenTienTe = value; }
		}

		public double Gia 
		{
			get { return gia; }
			set { gia = value; }
		}

	}
}
