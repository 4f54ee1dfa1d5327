using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// strongly typed entity LogEntity
    /// </summary>
    [Serializable]
	public class LogEntity
	{	
		#region Private Members
		/// <summary>
		/// Value fields default to 0 and DateTime.MinValue until assigned.
		/// </summary>
		private long maLogs;
		private DateTime ngay;
		private int nguoiDung;
		/// <summary>
		/// The string fields start empty rather than null, so reading them on a new entity gives an
		/// empty string.
		/// </summary>
		private string iP = string.Empty;
		private string action = string.Empty;
		private string dienGiai = string.Empty;
		#endregion	

		#region Constuctors
        /// <summary>
        /// Default constructor
        /// </summary >
		public LogEntity()
		{
		}
		#endregion
		
		#region Public Properties
        /// <summary>
        /// Gets or sets the MaLogs.
        /// </summary >
		public long MaLogs
		{
			get
			{				
				return maLogs;
			}

			set
			{				
				maLogs = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the Ngay.
        /// </summary >
		public DateTime Ngay
		{
			get
			{				
				return ngay;
			}

			set
			{				
				ngay = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the NguoiDung.
        /// </summary >
		public int NguoiDung
		{
			get
			{				
				return nguoiDung;
			}

			set
			{				
				nguoiDung = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the IP.
        /// </summary >
		public string IP
		{
			get
			{				
				return iP;
			}

			set
			{				
				iP = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the Action.
        /// </summary >
		public string Action
		{
			get
			{				
				return action;
			}

			set
			{				
				action = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the DienGiai.
        /// </summary >
		public string DienGiai
		{
			get
			{				
				return dienGiai;
			}

			set
			{				
				dienGiai = value;
			}
		}
		#endregion

	}
}
