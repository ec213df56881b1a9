using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace belmeTec
{
    /// <summary>
    /// Reads and writes workbooks (.xls/.xlsx through NPOI) and CSV files as DataTables. Imported
    /// tables have only string columns.
    /// </summary>
    internal static class ExcelHelper
    {
        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        private const string DecimalFormat = "0.############################";
        private const int ColumnWidth = 18 * 256;

        public static DataTable ImportExcelToDataTable(string filePath, bool firstRowIsHeader)
        {
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                IWorkbook workbook = WorkbookFactory.Create(stream);
                return workbook.NumberOfSheets == 0
                    ? new DataTable()
                    : ReadSheet(workbook.GetSheetAt(0), firstRowIsHeader);
            }
        }

        public static List<KeyValuePair<string, DataTable>> ImportExcelWorksheets(string filePath, bool firstRowIsHeader)
        {
            var worksheets = new List<KeyValuePair<string, DataTable>>();
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                IWorkbook workbook = WorkbookFactory.Create(stream);
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    ISheet sheet = workbook.GetSheetAt(i);
                    worksheets.Add(new KeyValuePair<string, DataTable>(sheet.SheetName, ReadSheet(sheet, firstRowIsHeader)));
                }
            }
            return worksheets;
        }

        public static DataTable ImportCsvToDataTable(string filePath, bool firstRowIsHeader)
        {
            string text;
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream, new UTF8Encoding(false), true))
            {
                text = reader.ReadToEnd();
            }

            // RFC 4180: quoted fields may hold commas, doubled quotes and line breaks.
            var records = new List<string[]>();
            var fields = new List<string>();
            var field = new StringBuilder();
            bool inQuotes = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (inQuotes)
                {
                    if (c != '"')
                    {
                        field.Append(c);
                    }
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else if (c == '"' && field.Length == 0)
                {
                    inQuotes = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    fields.Add(field.ToString());
                    field.Clear();
                    records.Add(fields.ToArray());
                    fields.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString());
            records.Add(fields.ToArray());
            return BuildTable(records, firstRowIsHeader);
        }

        public static void ExportWalletAnalysisToExcel(string filePath, DataTable summary, DataTable details, bool includeDetails, string sheetName)
        {
            // Decided by the last extension only, so "name.checkpoint.xls" is written as .xls.
            bool isXls = string.Equals(Path.GetExtension(filePath), ".xls", StringComparison.OrdinalIgnoreCase);
            IWorkbook workbook = isXls ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            // NPOI 2.4.1 gives a new XSSF font a size of 0.55 pt, so the default font's size is copied.
            IFont headerFont = workbook.CreateFont();
            headerFont.FontHeightInPoints = workbook.GetFontAt(0).FontHeightInPoints;
            headerFont.Boldweight = (short)FontBoldWeight.Bold;
            ICellStyle headerStyle = workbook.CreateCellStyle();
            headerStyle.SetFont(headerFont);

            // Only the summary is written: the form passes no details and keeps them in a CSV.
            WriteSheet(workbook.CreateSheet(sheetName), summary, headerStyle);

            using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }

        public static void ExportDataTableToCsv(string filePath, DataTable table)
        {
            using (var writer = new StreamWriter(filePath, false, new UTF8Encoding(true)))
            {
                writer.NewLine = "\r\n";
                var values = new string[table.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = QuoteCsvField(table.Columns[i].ColumnName);
                }
                writer.WriteLine(string.Join(",", values));
                foreach (DataRow row in table.Rows)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = QuoteCsvField(FormatCsvValue(row[i]));
                    }
                    writer.WriteLine(string.Join(",", values));
                }
            }
        }

        /// <summary>
        /// Turns a sheet into a table of strings; entirely blank rows are skipped and the widest
        /// row sets the column count.
        /// </summary>
        private static DataTable ReadSheet(ISheet sheet, bool firstRowIsHeader)
        {
            var records = new List<string[]>();
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null || row.LastCellNum <= 0)
                {
                    continue;
                }
                var values = new string[row.LastCellNum];
                for (int c = 0; c < values.Length; c++)
                {
                    values[c] = GetCellText(row.GetCell(c));
                }
                records.Add(values);
            }
            return BuildTable(records, firstRowIsHeader);
        }

        private static DataTable BuildTable(List<string[]> records, bool firstRowIsHeader)
        {
            records.RemoveAll(IsBlankRecord);
            var table = new DataTable();
            int columnCount = 0;
            foreach (string[] record in records)
            {
                columnCount = Math.Max(columnCount, LastNonBlankIndex(record) + 1);
            }

            string[] header = firstRowIsHeader && records.Count > 0 ? records[0] : new string[0];
            for (int c = 0; c < columnCount; c++)
            {
                string name = c < header.Length ? header[c].Trim() : string.Empty;
                if (name.Length == 0)
                {
                    name = "列" + (c + 1).ToString(CultureInfo.InvariantCulture);
                }
                // Column names compare case-insensitively in a DataTable, so Contains is the test.
                string unique = name;
                for (int suffix = 2; table.Columns.Contains(unique); suffix++)
                {
                    unique = name + "_" + suffix.ToString(CultureInfo.InvariantCulture);
                }
                table.Columns.Add(unique, typeof(string));
            }

            for (int r = firstRowIsHeader ? 1 : 0; r < records.Count; r++)
            {
                DataRow row = table.NewRow();
                for (int c = 0; c < columnCount; c++)
                {
                    row[c] = c < records[r].Length ? records[r][c] : string.Empty;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private static bool IsBlankRecord(string[] record)
        {
            return LastNonBlankIndex(record) < 0;
        }

        private static int LastNonBlankIndex(string[] record)
        {
            for (int i = record.Length - 1; i >= 0; i--)
            {
                if (!string.IsNullOrWhiteSpace(record[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        private static string GetCellText(ICell cell)
        {
            if (cell == null)
            {
                return string.Empty;
            }
            // Formula cells are read by their cached result.
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.String:
                    return cell.StringCellValue ?? string.Empty;
                case CellType.Boolean:
                    return cell.BooleanCellValue ? "TRUE" : "FALSE";
                case CellType.Error:
                    return FormulaError.ForInt(cell.ErrorCellValue).String;
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        // Rounded to the nearest second, as the stored day fraction is inexact.
                        DateTime date = cell.DateCellValue;
                        date = new DateTime((date.Ticks + TimeSpan.TicksPerSecond / 2) / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond);
                        return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : DateTimeFormat, CultureInfo.InvariantCulture);
                    }
                    return FormatDouble(cell.NumericCellValue);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Whole numbers keep every digit ("R" is exact) without an exponent. Fractions go through
        /// decimal, which rounds to 15 significant digits and so drops binary noise such as
        /// 0.30000000000000004. Values outside decimal's range keep the "R" text.
        /// </summary>
        private static string FormatDouble(double value)
        {
            string roundTrip = value.ToString("R", CultureInfo.InvariantCulture);
            if (double.IsNaN(value) || double.IsInfinity(value) || Math.Abs(value) >= 7.9e28)
            {
                return roundTrip;
            }
            decimal converted = value == Math.Floor(value)
                ? decimal.Parse(roundTrip, NumberStyles.Float, CultureInfo.InvariantCulture)
                : (decimal)value;
            return converted != 0m || value == 0d ? converted.ToString(DecimalFormat, CultureInfo.InvariantCulture) : roundTrip;
        }

        private static void WriteSheet(ISheet sheet, DataTable table, ICellStyle headerStyle)
        {
            IRow header = sheet.CreateRow(0);
            for (int c = 0; c < table.Columns.Count; c++)
            {
                ICell cell = header.CreateCell(c);
                cell.SetCellValue(table.Columns[c].ColumnName);
                cell.CellStyle = headerStyle;
                sheet.SetColumnWidth(c, ColumnWidth);
            }
            for (int r = 0; r < table.Rows.Count; r++)
            {
                DataRow source = table.Rows[r];
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    object value = source[c];
                    if (value == null || value is DBNull)
                    {
                        continue;
                    }
                    // Result tables hold only text columns.
                    row.CreateCell(c).SetCellValue(Convert.ToString(value, CultureInfo.InvariantCulture));
                }
            }
        }

        private static string FormatCsvValue(object value)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            }
            if (value is decimal)
            {
                return ((decimal)value).ToString(DecimalFormat, CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string QuoteCsvField(string text)
        {
            bool needsQuotes = text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0
                || (text.Length > 0 && (char.IsWhiteSpace(text[0]) || char.IsWhiteSpace(text[text.Length - 1])));
            return needsQuotes ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
        }
    }
}
