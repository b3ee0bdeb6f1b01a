// Stand-in for Spire.Xls CellRange (E-iceblue's commercial Excel library), built on NPOI.
using System;
using System.Globalization;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Spire.Xls
{
    /// <summary>
    /// A rectangle of cells on a sheet. Value, HasFormula, EnvalutedValue and MergeArea act on its top-left cell.
    /// </summary>
    public class CellRange
    {
        private ISheet mSheet;
        private int mFirstRow;
        private int mFirstCol;
        private int mLastRow;
        private int mLastCol;

        internal CellRange(ISheet sheet, int firstRow, int firstCol, int lastRow, int lastCol)
        {
            mSheet = sheet;
            mFirstRow = firstRow;
            mFirstCol = firstCol;
            mLastRow = lastRow;
            mLastCol = lastCol;
        }

        //每一行是一个区域, 列与本区域相同
        public CellRanges Rows
        {
            get { return new CellRanges(mLastRow - mFirstRow + 1, index => new CellRange(mSheet, mFirstRow + index, mFirstCol, mFirstRow + index, mLastCol)); }
        }

        //每一列是一个区域, 行与本区域相同
        public CellRanges Columns
        {
            get { return new CellRanges(mLastCol - mFirstCol + 1, index => new CellRange(mSheet, mFirstRow, mFirstCol + index, mLastRow, mFirstCol + index)); }
        }

        //单元格的个数
        public int Count
        {
            get { return (mLastRow - mFirstRow + 1) * (mLastCol - mFirstCol + 1); }
        }

        //所在的合并区域, 不在合并区域时为null
        public CellRange MergeArea
        {
            get
            {
                for (int i = 0; i < mSheet.NumMergedRegions; i++)
                {
                    CellRangeAddress region = mSheet.GetMergedRegion(i);
                    if (region.IsInRange(mFirstRow, mFirstCol))
                    {
                        return new CellRange(mSheet, region.FirstRow, region.FirstColumn, region.LastRow, region.LastColumn);
                    }
                }
                return null;
            }
        }

        public bool HasFormula
        {
            get
            {
                ICell cell = GetCell();
                return cell != null && cell.CellType == CellType.Formula;
            }
        }

        //单元格的内容, 公式为"=公式", 空单元格为""
        //写入: 以'开头的存为其后的文本, 能解析为数字的存为数字, 其余存为文本
        public string Value
        {
            get
            {
                ICell cell = GetCell();
                if (cell == null)
                {
                    return "";
                }
                switch (cell.CellType)
                {
                    case CellType.String:
                        return cell.StringCellValue;
                    case CellType.Numeric:
                        return cell.NumericCellValue.ToString();
                    case CellType.Boolean:
                        return cell.BooleanCellValue ? "TRUE" : "FALSE";
                    case CellType.Formula:
                        return "=" + cell.CellFormula;
                    case CellType.Error:
                        return FormulaError.ForInt(cell.ErrorCellValue).String;
                    default:
                        return "";
                }
            }
            set
            {
                string text = value ?? "";
                ICell cell = GetOrCreateCell();
                if (cell.CellType == CellType.Formula)
                {
                    cell.RemoveFormula();
                }

                double number;
                if (text.StartsWith("'"))
                {
                    cell.SetCellValue(text.Substring(1));
                }
                else if (text.Length == 0)
                {
                    cell.SetCellType(CellType.Blank);
                }
                else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                    && !double.IsNaN(number) && !double.IsInfinity(number))
                {
                    cell.SetCellValue(number);
                }
                else
                {
                    cell.SetCellValue(text);
                }
            }
        }

        //按当前各单元格的值计算出的公式结果(文本)
        public string EnvalutedValue
        {
            get
            {
                ICell cell = GetCell();
                if (cell == null)
                {
                    return "";
                }
                IFormulaEvaluator evaluator = mSheet.Workbook.GetCreationHelper().CreateFormulaEvaluator();
                CellValue result = evaluator.Evaluate(cell);
                if (result == null)
                {
                    return "";
                }
                switch (result.CellType)
                {
                    case CellType.String:
                        return result.StringValue;
                    case CellType.Numeric:
                        return result.NumberValue.ToString();
                    case CellType.Boolean:
                        return result.BooleanValue ? "TRUE" : "FALSE";
                    case CellType.Error:
                        return FormulaError.ForInt(result.ErrorValue).String;
                    default:
                        return "";
                }
            }
        }

        //左上角单元格, 不存在时为null(读取时不新建)
        internal ICell GetCell()
        {
            IRow row = mSheet.GetRow(mFirstRow);
            if (row == null)
            {
                return null;
            }
            return row.GetCell(mFirstCol);
        }

        private ICell GetOrCreateCell()
        {
            IRow row = mSheet.GetRow(mFirstRow) ?? mSheet.CreateRow(mFirstRow);
            return row.GetCell(mFirstCol) ?? row.CreateCell(mFirstCol);
        }
    }

    /// <summary>
    /// The rows or columns of a range. Length is the count inside the range; an index at or past
    /// Length still gives the row/column at that position (outside the used range, made on write).
    /// </summary>
    public class CellRanges
    {
        private int mLength;
        private Func<int, CellRange> mItem;

        internal CellRanges(int length, Func<int, CellRange> item)
        {
            mLength = length;
            mItem = item;
        }

        public int Length
        {
            get { return mLength; }
        }

        public CellRange this[int index]
        {
            get
            {
                // In Spire.Xls, Rows and Columns return an array of CellRange, which throws at or
                // past its Length. Here only a negative index throws, and any higher index gives
                // the row or column at that position.
                if (index < 0)
                {
                    throw new IndexOutOfRangeException();
                }
                return mItem(index);
            }
        }
    }
}
