using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// strongly typed entity ModuleEntity
    /// </summary>
    [Serializable]
	public class ModuleEntity
	{	
		#region Private Members
		/// <summary>
		/// Integer fields default to 0 and dates to DateTime.MinValue until set.
		/// </summary>
		private int maModule;
		/// <summary>
		/// Starts as an empty string so ToString never returns null unless TenModule is set to
		/// null.
		/// </summary>
		private string tenModule = string.Empty;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;
		#endregion	

		#region Constuctors
        /// <summary>
        /// Default constructor
        /// </summary >
		public ModuleEntity()
		{
		}
		#endregion
		
		#region Public Properties
        /// <summary>
        /// Gets or sets the MaModule.
        /// </summary >
		public int MaModule
		{
			get
			{				
				return maModule;
			}

			set
			{				
				maModule = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the TenModule.
        /// </summary >
		public string TenModule
		{
			get
			{				
				return tenModule;
			}

			set
			{				
				tenModule = value;
			}
		}		
		
		/// <summary>
        /// Gets or sets the MaNguoiTao.
        /// </summary >
		public int MaNguoiTao
		{
			get
			{				
				return maNguoiTao;
			}

			set
			{				
				maNguoiTao = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the NgayTao.
        /// </summary >
		public DateTime NgayTao
		{
			get
			{				
				return ngayTao;
			}

			set
			{				
				ngayTao = value;
			}
		}		
		
		/// <summary>
        /// Gets or sets the MaNguoiSua.
        /// </summary >
		public int MaNguoiSua
		{
			get
			{				
				return maNguoiSua;
			}

			set
			{				
				maNguoiSua = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the NgaySua.
        /// </summary >
		public DateTime NgaySua
		{
			get
			{				
				return ngaySua;
			}

			set
			{				
				ngaySua = value;
			}
		}
		#endregion

		/// <summary>
		/// TenModule is the display text, for example when the entity is bound as a list item.
		/// </summary>
		public override string ToString()
		{
			return TenModule;
		}			
	}
}
