/*
 * Reads one Excel worksheet into a DataSet through OLE DB, picking the provider by which Excel
 * install the registry reports. The public import methods either ask the user for an .xls file or
 * take a path, and all pass it to doImport. doImport calls JudgeVersion, stores the connection
 * string in strConn and fills a new DataSet with a SELECT over the named sheet. If the dialog is
 * cancelled, an empty DataSet comes back.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Contacts.MyExcel
{
    public class ExcelReader
    {
        string strConn;
        OpenFileDialog openFileDlg = new OpenFileDialog();
        SaveFileDialog saveFileDlg = new SaveFileDialog();

        public ExcelReader()
        {
            openFileDlg.DefaultExt = "xls";
            openFileDlg.Filter = "Excel(*.xls)|*.xls";

            saveFileDlg.DefaultExt = "xls";
            saveFileDlg.Filter = "Excel(*.xls)|*.xls";

        }

        /// <summary>
        /// Probes the keys for 11.0, 12.0 and 14.0 in that order and returns 1, 2 or 3 for the
        /// first one whose Path value plus EXCEL.EXE exists, or 0 if none match. Exceptions are
        /// swallowed, so the next probe still runs. Path is joined to EXCEL.EXE directly, so it
        /// must end in a separator.
        /// </summary>
        private int JudgeVersion()
        {
            RegistryKey baseRegistryKey = Registry.LocalMachine;
            try
            {
                RegistryKey rk = baseRegistryKey.OpenSubKey("SOFTWARE\\" + "\\Microsoft\\\\Office\\\\11.0\\\\Excel\\\\InstallRoot\\\\");
                if (rk != null)
                {
                    string strPath = rk.GetValue("Path").ToString();
                    if (File.Exists(strPath + "EXCEL.EXE"))
                    {
                        return 1;
                    }
                }
            }
            catch
            { }
            try
            {
                RegistryKey rk = baseRegistryKey.OpenSubKey("SOFTWARE\\" + "\\Microsoft\\\\Office\\\\12.0\\\\Excel\\\\InstallRoot\\\\");
                if (rk != null)
                {
                    string strPath = rk.GetValue("Path").ToString();
                    if (File.Exists(strPath + "EXCEL.EXE"))
                    {
                        return 2;
                    }
                }
            }
            catch
            { }
            try
            {
                RegistryKey rk = baseRegistryKey.OpenSubKey("SOFTWARE\\" + "\\Microsoft\\\\Office\\\\14.0\\\\Excel\\\\InstallRoot\\\\");
                if (rk != null)
                {
                    string strPath = rk.GetValue("Path").ToString();
                    if (File.Exists(strPath + "EXCEL.EXE"))
                    {
                        return 3;
                    }
                }
            }
            catch
            { }

            return 0;
        }

        public DataSet ImportFormExcel()
        {
            DataSet ds = new DataSet();
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                // The brackets are needed because the sheet name ends in $.
                ds = doImport(openFileDlg.FileName, "[Sheet1$]");
            }

            return ds;
        }

        public DataSet ImportFromExcel(string strTableName)
        {
            DataSet ds = new DataSet();
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                ds = doImport(openFileDlg.FileName, strTableName);
            }

            return ds;
        }

        /// <summary>
        /// Uses the given path without showing a dialog.
        /// </summary>
        public DataSet ImportFromExcel(string strFileName, string strTableName)
        {
            DataSet ds = new DataSet();

            ds = doImport(strFileName, strTableName);

            return ds;
        }

        private DataSet doImport(string strFileName, string strTableName)
        {
            if (strFileName == "") return null;

            int iVerion = JudgeVersion();

            // Version 1 uses the Jet 4.0 provider and versions 2 and 3 use ACE 12.0. HDR=YES makes
            // the first row supply the column names.
            if (iVerion == 1)
            {
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strFileName + ";Extended Properties =\"Excel 8.0;HDR=YES;\"";
            }
            else if (iVerion == 2 || iVerion == 3)
            {
                strConn = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + strFileName + ";Extended Properties=\"Excel 12.0 Xml;HDR=YES;\"";
            }
            else
            {
                return null;
            }

            OleDbDataAdapter adapter;
            // The table name is pasted in as given, so callers must include the brackets, as in
            // "[Sheet1$]".
            adapter = new OleDbDataAdapter("SELECT * FROM " + strTableName, strConn);

            DataSet ds = new DataSet();
            try
            {
                // Fill adds the result as a table named "Table".
                adapter.Fill(ds);
            }
            catch (Exception e)
            {
                // On failure the error goes only to the console, and the DataSet, possibly empty,
                // is still returned.
                System.Console.WriteLine(e.ToString());
            }
            return ds;
        }
    }
}
