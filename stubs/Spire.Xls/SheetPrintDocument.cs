// Stand-in for the PrintDocument of Spire.Xls Workbook (E-iceblue's commercial Excel library):
// prints the sheet's used cells as a plain text grid, not Excel's page rendering.
using System;
using System.Drawing;
using System.Drawing.Printing;
using NPOI.SS.UserModel;

namespace Spire.Xls
{
    internal class SheetPrintDocument : PrintDocument
    {
        private const float FONT_SIZE = 9f;
        private const float COLUMN_GAP = 12f;

        private Worksheet mSheet;
        private string[][] mText;       //每行每列显示的文本
        private float[] mColX;          //每列相对左边距的位置
        private Font mFont;
        private int mLine;              //下一页从这一行开始

        public SheetPrintDocument(Worksheet sheet)
        {
            mSheet = sheet;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            //打印开始时取单元格当前显示的文本
            CellRange used = mSheet.UsedRange();
            DataFormatter formatter = new DataFormatter();
            IFormulaEvaluator evaluator = null;
            mText = new string[used.Rows.Length][];
            for (int i = 0; i < mText.Length; i++)
            {
                CellRanges cols = used.Rows[i].Columns;
                mText[i] = new string[cols.Length];
                for (int j = 0; j < cols.Length; j++)
                {
                    ICell cell = cols[j].GetCell();
                    if (cell == null)
                    {
                        mText[i][j] = "";
                        continue;
                    }
                    if (evaluator == null)
                    {
                        evaluator = cell.Sheet.Workbook.GetCreationHelper().CreateFormulaEvaluator();
                    }
                    mText[i][j] = formatter.FormatCellValue(cell, evaluator);
                }
            }
            mColX = null;
            mLine = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            //Mono的打印Graphics按点(1/72英寸)绘制, 边距却以1/100英寸计: 换算后各列才落在边距内
            e.Graphics.ScaleTransform(72f / 100f, 72f / 100f);
            Rectangle area = e.MarginBounds;
            if (mColX == null)
            {
                Layout(e.Graphics, area.Width);
            }

            float lineHeight = mFont.GetHeight(e.Graphics);
            float y = area.Top;
            int first = mLine;
            while (mLine < mText.Length && (mLine == first || y + lineHeight <= area.Bottom))
            {
                for (int j = 0; j < mText[mLine].Length; j++)
                {
                    e.Graphics.DrawString(mText[mLine][j], mFont, Brushes.Black, area.Left + mColX[j], y);
                }
                y += lineHeight;
                mLine++;
            }
            e.HasMorePages = mLine < mText.Length;
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
            if (mFont != null)
            {
                mFont.Dispose();
                mFont = null;
            }
        }

        //各列宽度取该列最宽的文本; 超出页宽时按比例缩小字体
        private void Layout(Graphics g, float pageWidth)
        {
            //所用区域的每行列数相同
            int colCount = mText.Length == 0 ? 0 : mText[0].Length;

            float[] widths = new float[colCount];
            using (Font font = new Font(System.Drawing.FontFamily.GenericSansSerif, FONT_SIZE))
            {
                for (int i = 0; i < mText.Length; i++)
                {
                    for (int j = 0; j < mText[i].Length; j++)
                    {
                        if (mText[i][j].Length > 0)
                        {
                            widths[j] = Math.Max(widths[j], g.MeasureString(mText[i][j], font).Width);
                        }
                    }
                }
            }

            float total = 0;
            for (int j = 0; j < colCount; j++)
            {
                total += widths[j] + COLUMN_GAP;
            }
            float scale = 1f;
            if (total > pageWidth)
            {
                scale = pageWidth / total;
            }

            mFont = new Font(System.Drawing.FontFamily.GenericSansSerif, FONT_SIZE * scale);
            mColX = new float[colCount];
            float x = 0;
            for (int j = 0; j < colCount; j++)
            {
                mColX[j] = x;
                x += (widths[j] + COLUMN_GAP) * scale;
            }
        }
    }
}
