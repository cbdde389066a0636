using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using Telrilin.DesktopManager.Framework.Domain;

namespace CallHistory.Export
{
    /// <summary>
    /// Writes a list as one worksheet of an Excel 2003 XML workbook (SpreadsheetML), the format
    /// Excel and LibreOffice open from an .xls file name. The header row fills the range given as
    /// two cells of one row (such as "A1" to "E1"); the rows follow beneath it.
    /// </summary>
    public class ExcelWrite
    {
        private const string SS = "urn:schemas-microsoft-com:office:spreadsheet";

        private XmlWriter current;

        /// <summary>
        /// Columns: name, number, type (incoming, outgoing, missed), date and duration.
        /// </summary>
        public void WriteDateToExcel(string fileName, IList<CallLog> callLogs, string startCell, string endCell)
        {
            List<object[]> rows = new List<object[]>();
            foreach (CallLog log in callLogs)
            {
                string type = log.Type == 1 ? "Incoming" : log.Type == 2 ? "Outgoing" : log.Type == 3 ? "Missed" : log.Type.ToString();
                rows.Add(new object[] { log.Name, log.Number, type, log.Date, TimeSpan.FromSeconds(log.Duration).ToString() });
            }
            Write(fileName, "Call Log", new string[] { "Name", "Number", "Type", "Date", "Duration" }, rows, startCell, endCell);
        }

        /// <summary>
        /// Columns: name, number, box (inbox, sent, draft, outbox, failed), date and text.
        /// </summary>
        public void WriteDateToExcel(string fileName, IList<SMS> messages, string startCell, string endCell)
        {
            string[] boxes = { "", "Inbox", "Sent", "Draft", "Outbox", "Failed" };
            List<object[]> rows = new List<object[]>();
            foreach (SMS sms in messages)
            {
                string box = sms.Type > 0 && sms.Type < boxes.Length ? boxes[sms.Type] : sms.Type.ToString();
                rows.Add(new object[] { sms.PersonName, sms.Address, box, sms.Date, sms.Body });
            }
            Write(fileName, "Messages", new string[] { "Name", "Number", "Box", "Date", "Message" }, rows, startCell, endCell);
        }

        /// <summary>
        /// Closes the workbook being written, if any; what was written so far stays in the file.
        /// </summary>
        public void DisposeCurrent()
        {
            XmlWriter writer = current;
            current = null;
            if (writer != null)
            {
                try { writer.Close(); }
                catch { }
            }
        }

        private void Write(string fileName, string sheetName, string[] headers, IList<object[]> rows, string startCell, string endCell)
        {
            int row, column, lastRow, lastColumn;
            ParseCell(startCell, out row, out column);
            ParseCell(endCell, out lastRow, out lastColumn);
            int columns = Math.Min(headers.Length, Math.Max(1, lastColumn - column + 1));

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            current = XmlWriter.Create(fileName, settings);
            try
            {
                current.WriteStartDocument();
                current.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                current.WriteStartElement("", "Workbook", SS);
                current.WriteAttributeString("xmlns", "ss", null, SS);
                current.WriteStartElement("", "Styles", SS);
                WriteStyle("header", "Font", "Bold", "1");
                WriteStyle("date", "NumberFormat", "Format", "yyyy-mm-dd hh:mm:ss");
                current.WriteEndElement();
                current.WriteStartElement("", "Worksheet", SS);
                current.WriteAttributeString("ss", "Name", SS, sheetName);
                current.WriteStartElement("", "Table", SS);
                WriteRow(row, column, headers, columns, "header");
                foreach (object[] values in rows)
                {
                    WriteRow(++row, column, values, columns, null);
                }
                current.WriteEndElement();
                current.WriteEndElement();
                current.WriteEndElement();
                current.WriteEndDocument();
            }
            finally
            {
                DisposeCurrent();
            }
        }

        private void WriteStyle(string id, string element, string attribute, string value)
        {
            current.WriteStartElement("", "Style", SS);
            current.WriteAttributeString("ss", "ID", SS, id);
            current.WriteStartElement("", element, SS);
            current.WriteAttributeString("ss", attribute, SS, value);
            current.WriteEndElement();
            current.WriteEndElement();
        }

        private void WriteRow(int row, int column, object[] values, int columns, string style)
        {
            current.WriteStartElement("", "Row", SS);
            current.WriteAttributeString("ss", "Index", SS, row.ToString(CultureInfo.InvariantCulture));
            for (int i = 0; i < columns; i++)
            {
                object value = values[i];
                current.WriteStartElement("", "Cell", SS);
                if (i == 0)
                {
                    current.WriteAttributeString("ss", "Index", SS, column.ToString(CultureInfo.InvariantCulture));
                }
                string cellStyle = value is DateTime ? "date" : style;
                if (cellStyle != null)
                {
                    current.WriteAttributeString("ss", "StyleID", SS, cellStyle);
                }
                current.WriteStartElement("", "Data", SS);
                if (value is DateTime)
                {
                    current.WriteAttributeString("ss", "Type", SS, "DateTime");
                    current.WriteString(((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
                }
                else
                {
                    current.WriteAttributeString("ss", "Type", SS, "String");
                    current.WriteString(Clean(value == null ? "" : value.ToString()));
                }
                current.WriteEndElement();
                current.WriteEndElement();
            }
            current.WriteEndElement();
        }

        /// <summary>
        /// "E1" gives row 1, column 5; "AB12" gives row 12, column 28. Anything else is A1.
        /// </summary>
        private static void ParseCell(string cell, out int row, out int column)
        {
            row = 0;
            column = 0;
            int i = 0;
            cell = (cell ?? "").Trim().ToUpperInvariant();
            while (i < cell.Length && cell[i] >= 'A' && cell[i] <= 'Z')
            {
                column = column * 26 + (cell[i] - 'A' + 1);
                i++;
            }
            int.TryParse(cell.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out row);
            if (row < 1) row = 1;
            if (column < 1) column = 1;
        }

        /// <summary>
        /// Control characters other than tab and line breaks cannot stand in XML; they are dropped.
        /// </summary>
        private static string Clean(string text)
        {
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c >= ' ' || c == '\t' || c == '\n' || c == '\r')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
