/*
 * Tests run against a SQL Server database through the business and data layers, tagging created
 * names with a random eight-character string. The tag keeps runs apart and lets LIKE filters match
 * only this test's rows. They cover warehouse insert, update, select and delete, reading and
 * writing a Configuration field, explicit transactions passed to SqlHelper, and a malformed WHERE
 * fragment raising SqlException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BRAMETO.BusinessLogic;
using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.SQLServerDAL;
using Xunit;

namespace BRAMETO.Tests
{
    public class KhoTests
    {
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        [Fact]
        public void SaveKho_InsertsThenUpdates_AndSelectsFindThem()
        {
            string tag = Tag();
            KhoEntity a = new KhoEntity { TenKho = "Kho Hà Nội " + tag, MaNguoiTao = 3 };
            KhoEntity b = new KhoEntity { TenKho = "Kho Sài Gòn " + tag };
            KhoBO.SaveKho(a);
            KhoBO.SaveKho(b);
            // SaveKho writes the generated MaKho back into the entity it is given, and b, saved
            // second, gets the larger key.
            Assert.True(a.MaKho > 0 && b.MaKho > a.MaKho);
            Assert.True((DateTime.Now - a.NgayTao).Duration() < TimeSpan.FromMinutes(5));
            // On insert, the created and modified timestamps are set to the same value.
            Assert.Equal(a.NgayTao, a.NgaySua);

            b.TenKho = "Kho Đà Nẵng " + tag;
            KhoBO.SaveKho(b);
            KhoEntity read = KhoBO.GetKho(b.MaKho);
            Assert.Equal("Kho Đà Nẵng " + tag, read.TenKho);
            // A key that does not exist returns an empty entity with MaKho 0 rather than null.
            Assert.Equal(0, KhoBO.GetKho(-1).MaKho);
            Assert.Equal(3, KhoBO.SelectAll().Single(k => k.MaKho == a.MaKho).MaNguoiTao);

            // LIKE ignores case; the order text is kept.
            var found = KhoBO.SelectByCondition("TenKho like N'%KHO%" + tag.ToUpper() + "%'", "TenKho desc");
            // The expected order is what the database collation gives for the descending sort on
            // these two names.
            Assert.Equal(new[] { "Kho Hà Nội " + tag, "Kho Đà Nẵng " + tag }, found.Select(k => k.TenKho).ToArray());
            DataTable dt = KhoBO.SelectTableByCondition("TenKho like N'%" + tag + "'", "").Tables[0];
            Assert.Equal(2, dt.Rows.Count);
            // The table form keeps the schema column order, with TenKho at position 1.
            Assert.Equal("TenKho", dt.Columns[1].ColumnName);

            KhoBO.DeleteKho(a.MaKho);
            Assert.Equal(0, KhoBO.GetKho(a.MaKho).MaKho);
            // Removes b, the only tagged row left, so the select below finds none.
            KhoBO.DeleteKhoByCondition("TenKho like N'%" + tag + "'");
            Assert.Empty(KhoBO.SelectByCondition("TenKho like N'%" + tag + "'", ""));
        }

        [Fact]
        public void UpdateField_ThenGetField()
        {
            string field = "Test" + Tag();
            // The field row is inserted directly because the test exercises only updating and
            // reading an existing FieldName.
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.Text,
                "insert into Configuration(FieldName, value) values (@FieldName, N'')", new SqlParameter("@FieldName", field));
            // The embedded single quotes and Vietnamese letters check that the value comes back
            // unchanged.
            GeneralDAL.UpdateField(field, "Giá trị 'mới'");
            Assert.Equal("Giá trị 'mới'", GeneralDAL.GetField(field));
        }

        [Fact]
        public void Transaction_RolledBackLeavesNothing_CommittedStays()
        {
            string tag = Tag();
            // The first pass rolls back and the second commits, each on its own connection.
            foreach (bool commit in new[] { false, true })
            {
                using (SqlConnection con = new SqlConnection(SqlHelper.SQLConnectionString))
                {
                    con.Open();
                    SqlTransaction tran = con.BeginTransaction();
                    SqlParameter[] p = {
                        new SqlParameter("@TenKho", SqlDbType.NVarChar, 200) { Value = (commit ? "Giữ " : "Bỏ ") + tag },
                        new SqlParameter("@MaNguoiTao", SqlDbType.Int) { Value = 0 },
                        new SqlParameter("@NgayTao", SqlDbType.DateTime) { Direction = ParameterDirection.Output },
                        new SqlParameter("@MaNguoiSua", SqlDbType.Int) { Value = 0 },
                        new SqlParameter("@NgaySua", SqlDbType.DateTime) { Direction = ParameterDirection.Output },
                        new SqlParameter("@MaKho", SqlDbType.Int) { Direction = ParameterDirection.Output } };
                    SqlHelper.ExecuteNonQuery(con, tran, CommandType.StoredProcedure, "[dbo].usp_InsertKho", p);
                    // The key is assigned even inside a transaction that is later rolled back.
                    Assert.True((int)p[5].Value > 0);
                    if (commit) tran.Commit(); else tran.Rollback();
                }
            }
            // Only the committed name remains; the rolled-back insert left no row.
            Assert.Equal(new[] { "Giữ " + tag }, KhoBO.SelectByCondition("TenKho like N'%" + tag + "'", "").Select(k => k.TenKho).ToArray());
        }

        [Fact]
        public void BadWhereText_SurfacesAsSqlException()
        {
            Assert.Throws<SqlException>(() => KhoBO.SelectByCondition("TenKho like", ""));
            // A failed query does not stop later queries from working.
            Assert.NotNull(KhoBO.SelectAll());
        }
    }
}
