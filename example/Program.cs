using System;
using BRAMETO.BusinessLogic;
using BRAMETO.Entity;

namespace BRAMETO.Example
{
    /// <summary>
    /// Lưu hai kho qua KhoBO, đổi tên một kho, rồi liệt kê các kho đã lưu.
    /// </summary>
    class Program
    {
        static void Main()
        {
            string tag = DateTime.Now.ToString("HHmmss");
            KhoEntity khoChinh = new KhoEntity();
            khoChinh.TenKho = "Kho chính " + tag;
            KhoBO.SaveKho(khoChinh);
            KhoEntity khoPhu = new KhoEntity();
            khoPhu.TenKho = "Kho phụ " + tag;
            KhoBO.SaveKho(khoPhu);

            khoPhu.TenKho = "Kho Hà Nội " + tag;
            KhoBO.SaveKho(khoPhu);

            foreach (KhoEntity kho in KhoBO.SelectByCondition(string.Format("TenKho like N'%{0}'", tag), "MaKho"))
                Console.WriteLine("{0}\t{1}\t{2:yyyy-MM-dd HH:mm:ss}", kho.MaKho, kho.TenKho, kho.NgaySua);
        }
    }
}
