using System;
using System.Collections.Generic;
using System.Data;

namespace belmeTec
{
    internal static class ExcelHelper
    {
        public static DataTable ImportExcelToDataTable(string filePath, bool firstRowIsHeader)
        {
            throw new NotImplementedException();
        }

        public static List<KeyValuePair<string, DataTable>> ImportExcelWorksheets(string filePath, bool firstRowIsHeader)
        {
            throw new NotImplementedException();
        }

        public static DataTable ImportCsvToDataTable(string filePath, bool firstRowIsHeader)
        {
            throw new NotImplementedException();
        }

        public static void ExportWalletAnalysisToExcel(string filePath, DataTable summary, DataTable details, bool includeDetails, string sheetName)
        {
            throw new NotImplementedException();
        }

        public static void ExportDataTableToCsv(string filePath, DataTable table)
        {
            throw new NotImplementedException();
        }
    }
}
