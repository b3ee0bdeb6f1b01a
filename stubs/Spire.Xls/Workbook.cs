// SKELETON - to be replaced
namespace Spire.Xls
{
    public class Workbook { public void LoadFromFile(string f){} public System.Collections.Generic.List<Worksheet> Worksheets; public void SaveToFile(string f){} public System.Drawing.Printing.PrintDocument PrintDocument; }
    public class Worksheet { public CellRange[] Rows; public CellRange[] Columns; }
    public class CellRange { public CellRange[] Rows; public CellRange[] Columns; public string Value; public CellRange MergeArea; public int Count; public bool HasFormula; public string EnvalutedValue; }
}
