// Stand-in for Spire.Xls Worksheet (E-iceblue's commercial Excel library), built on NPOI.
using System.Collections;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Spire.Xls
{
    /// <summary>
    /// One sheet. Rows and Columns are 0-based from A1 to the last used row and column.
    /// </summary>
    public class Worksheet
    {
        private ISheet mSheet;

        internal Worksheet(ISheet sheet)
        {
            mSheet = sheet;
        }

        public CellRanges Rows
        {
            get { return UsedRange().Rows; }
        }

        public CellRanges Columns
        {
            get { return UsedRange().Columns; }
        }

        //A1到最后一个有单元格的行、列(合并区域也算)
        internal CellRange UsedRange()
        {
            int lastRow = -1;
            int lastCol = -1;
            IEnumerator rows = mSheet.GetRowEnumerator();
            while (rows.MoveNext())
            {
                IRow row = (IRow)rows.Current;
                if (row.LastCellNum > 0)
                {
                    if (row.RowNum > lastRow)
                    {
                        lastRow = row.RowNum;
                    }
                    if (row.LastCellNum - 1 > lastCol)
                    {
                        lastCol = row.LastCellNum - 1;
                    }
                }
            }
            for (int i = 0; i < mSheet.NumMergedRegions; i++)
            {
                CellRangeAddress region = mSheet.GetMergedRegion(i);
                if (region.LastRow > lastRow)
                {
                    lastRow = region.LastRow;
                }
                if (region.LastColumn > lastCol)
                {
                    lastCol = region.LastColumn;
                }
            }
            return new CellRange(mSheet, 0, 0, lastRow, lastCol);
        }
    }
}
