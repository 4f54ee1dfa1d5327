/*
 * A serializable holder of one int id and one name, with plain get/set properties and no checks.
 */
using System;

namespace BRAMETO.Entity
{
    [Serializable]
    public class LoaiCKEntity
    {
        private int maLoaiCK;
        public int MaLoaiCK
        {
            get
            {
                return maLoaiCK;
            }
            set
            {
                maLoaiCK = value;
            }
        }
        public string TenLoaiCK
        {
            get
            {
                return tenLoaiCK;
            }
            set
            {
                tenLoaiCK = value;
            }
        }
        /// <summary>
        /// Initialized so that TenLoaiCK reads non-null before any assignment.
        /// </summary>
        private string tenLoaiCK = string.Empty;

        public LoaiCKEntity()
        {
        }
    }
}
