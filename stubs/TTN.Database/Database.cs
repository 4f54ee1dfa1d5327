// Replacement for the outside TTN.Database library, which is not available here. It holds only
// what ExcelDAL calls: an "OLEDB" database whose ExecuteDataTable reads the sheet named by a
// "select * from [Sheet$]" text out of an Excel workbook (.xls or .xlsx), the first row giving
// the column names. The file reading is handed on to the ExcelDataReader package.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace TTN.Database
{
    public enum DBMS
    {
        OLEDB
    }

    public interface DatabaseInterface
    {
        DataTable ExecuteDataTable(string commandText, CommandType commandType, string fileName, int timeout, string tableName, object[] parameters);
    }

    public static class DatabaseFactory
    {
        public static DatabaseInterface CreateDatabase(DBMS dbms)
        {
            return new ExcelDatabase();
        }
    }

    internal class ExcelDatabase : DatabaseInterface
    {
        public DataTable ExecuteDataTable(string commandText, CommandType commandType, string fileName, int timeout, string tableName, object[] parameters)
        {
            Match m = Regex.Match(commandText, @"from\s+\[(.+?)\$\]", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new ArgumentException("Unsupported command: " + commandText);
            string sheet = m.Groups[1].Value;
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    if (string.Equals(reader.Name, sheet, StringComparison.OrdinalIgnoreCase))
                        return ReadSheet(reader, tableName);
                } while (reader.NextResult());
            }
            throw new InvalidOperationException(string.Format("'{0}$' is not a valid name. The sheet does not exist in '{1}'.", sheet, fileName));
        }

        /// <summary>
        /// The first row names the columns; a column takes the type of its values where they all
        /// have one type, and string otherwise. Empty rows are skipped.
        /// </summary>
        private static DataTable ReadSheet(IExcelDataReader reader, string tableName)
        {
            DataTable table = new DataTable(tableName);
            if (!reader.Read())
                return table;
            List<string> names = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                object header = reader.GetValue(i);
                string name = header == null ? "F" + (i + 1) : header.ToString().Trim();
                names.Add(table.Columns.Contains(name) || name == "" ? "F" + (i + 1) : name);
                table.Columns.Add(names[i]);
            }
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] values = new object[names.Count];
                bool empty = true;
                for (int i = 0; i < names.Count && i < reader.FieldCount; i++)
                {
                    values[i] = reader.GetValue(i);
                    if (values[i] != null) empty = false;
                }
                if (!empty) rows.Add(values);
            }
            for (int i = 0; i < names.Count; i++)
            {
                Type type = null;
                foreach (object[] values in rows)
                {
                    if (values[i] == null) continue;
                    if (type == null) type = values[i].GetType();
                    else if (type != values[i].GetType()) { type = typeof(string); break; }
                }
                table.Columns[i].DataType = type ?? typeof(string);
            }
            foreach (object[] values in rows)
            {
                DataRow row = table.NewRow();
                for (int i = 0; i < names.Count; i++)
                {
                    if (values[i] == null) row[i] = DBNull.Value;
                    else if (table.Columns[i].DataType == typeof(string)) row[i] = values[i].ToString();
                    else row[i] = values[i];
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
