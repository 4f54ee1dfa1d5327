using System;

namespace BRAMETO.Entity
{
    /// <summary>
    /// strongly typed entity QuyenEntity
    /// </summary>
    [Serializable]
	public class QuyenEntity
	{	
		#region Private Members
		/// <summary>
		/// Numeric and date fields default to 0 and DateTime.MinValue when left unset.
		/// </summary>
		private int maQuyen;
		/// <summary>
		/// String fields start as empty strings, so a new entity never returns null from them until
		/// null is assigned.
		/// </summary>
		private string tenQuyen = string.Empty;
		private string tenForm = string.Empty;
		private string tenButton = string.Empty;
		/// <summary>
		/// Holds a module key of the same int type as ModuleEntity.MaModule.
		/// </summary>
		private int maModule;
		private int maNguoiTao;
		private DateTime ngayTao;
		private int maNguoiSua;
		private DateTime ngaySua;
		#endregion	

		#region Constuctors
        /// <summary>
        /// Default constructor
        /// </summary >
		public QuyenEntity()
		{
		}
		#endregion
		
		#region Public Properties
        /// <summary>
        /// Gets or sets the MaQuyen.
        /// </summary >
		public int MaQuyen
		{
			get
			{				
				return maQuyen;
			}

			set
			{				
				maQuyen = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the TenQuyen.
        /// </summary >
		public string TenQuyen
		{
			get
			{				
				return tenQuyen;
			}

			set
			{				
				tenQuyen = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the TenForm.
        /// </summary >
		public string TenForm
		{
			get
			{				
				return tenForm;
			}

			set
			{				
				tenForm = value;
			}
		}
		
		/// <summary>
        /// Gets or sets the TenButton.
        /// </summary >
		public string TenButton
		{
			get
			{				
				return tenButton;
			}

			set
			{				
				tenButton = value;
			}
		}
		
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
        /// Returns string representation for the QuyenEntity.
        /// </summary >
		public override string ToString()
		{
			// TenQuyen is used as the display text, so the entity shows as its name when bound
			// directly in lists.
			return TenQuyen;
		}			
	}
}
