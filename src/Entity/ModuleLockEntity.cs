/*
 * A mutable, serializable record holding an int id, a name string, and creator and editor ids with
 * their times. Every property passes straight through to its field.
 */
using System;

namespace BRAMETO.Entity
{
    [Serializable]
    public class ModuleLockEntity
    {
        private int maModuleLock = 0;
        private string tenModuleLock = string.Empty;
        private int maNguoiTao = 0;
        /// <summary>
        /// Both time fields default to DateTime.MinValue through new DateTime(), so an unset time
        /// is not null and compares earlier than any real time.
        /// </summary>
        private DateTime ngayTao = new DateTime();
        private int maNguoiSua = 0;
        private DateTime ngaySua = new DateTime();

        public ModuleLockEntity()
        {
        }

        public int MaModuleLock
        {
            get { return maModuleLock; }
            set { maModuleLock = value; }
        }
        
        public string TenModuleLock
        {
            get { return tenModuleLock; }
            set { tenModuleLock = value; }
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
    }
}
