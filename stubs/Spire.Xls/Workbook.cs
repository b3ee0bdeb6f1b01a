// Stand-in for Spire.Xls Workbook (E-iceblue's commercial Excel library), built on NPOI XSSF (.xlsx).
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Spire.Xls
{
    /// <summary>
    /// An .xlsx workbook: load, the worksheets, save, and a PrintDocument for the first sheet.
    /// </summary>
    public class Workbook
    {
        private IWorkbook mBook = null;
        private WorksheetsCollection mSheets = new WorksheetsCollection(new Worksheet[0]);

        public WorksheetsCollection Worksheets
        {
            get { return mSheets; }
        }

        public System.Drawing.Printing.PrintDocument PrintDocument
        {
            get { return new SheetPrintDocument(mSheets[0]); }
        }

        public void LoadFromFile(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                mBook = new XSSFWorkbook(fs);
            }

            Worksheet[] sheets = new Worksheet[mBook.NumberOfSheets];
            for (int i = 0; i < sheets.Length; i++)
            {
                sheets[i] = new Worksheet(mBook.GetSheetAt(i));
            }
            mSheets = new WorksheetsCollection(sheets);
        }

        public void SaveToFile(string fileName)
        {
            //公式的缓存结果按当前的值重新计算后再保存
            mBook.GetCreationHelper().CreateFormulaEvaluator().EvaluateAll();
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                mBook.Write(fs, false);
            }
        }
    }

    /// <summary>
    /// The worksheets of a workbook, in file order.
    /// </summary>
    public class WorksheetsCollection
    {
        private Worksheet[] mSheets;

        internal WorksheetsCollection(Worksheet[] sheets)
        {
            mSheets = sheets;
        }

        public Worksheet this[int index]
        {
            get { return mSheets[index]; }
        }
    }
}
