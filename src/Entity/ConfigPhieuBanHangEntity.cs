using System;
namespace BRAMETO.Entity
{
	/// <summary>
	/// Entity thực thể ConfigPhieuBanHang
	/// </summary>
	[Serializable]
	public class ConfigPhieuBanHangEntity
	{
		#region member fields
		/// <summary>
		/// A MaConfig of 0 means the configuration row has not been saved yet.
		/// </summary>
		private long	maConfig	= 0;
		private int maKho			= 0;
		private int maND			= 0;
		/// <summary>
		/// Prefix starts as String.Empty, so an unset prefix reads as an empty string rather than
		/// null.
		/// </summary>
		private string prefix 		= String.Empty;
		#endregion

		#region public constructor
		/// <summary>
		/// Contructors
		/// </summary>
		public ConfigPhieuBanHangEntity()
		{
		}
		
		
		#endregion
		
		#region public properties
		/// <summary>
		/// MaConfig
		/// </summary>
		public long MaConfig
		{
			set{ maConfig = value;}
			get{ return maConfig;}
		}
		///<summary>
		///Access method for the MaKho property.
		///<summary>
		public int MaKho
		{
			set{ maKho = value;}
			get{ return maKho;}
		}
		///<summary>
		///Access method for the MaND property.
		///<summary>
		public int MaND
		{
			set{ maND = value;}
			get{ return maND;}
		}
		///<summary>
		///Access method for the Prefix property.
		///<summary>
		public string Prefix
		{
			set{ prefix = value;}
			get{ return prefix;}
		}
		#endregion
	}
}
