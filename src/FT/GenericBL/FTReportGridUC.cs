/*
 * Turns a list of column descriptions into a data-bound grid. BindReportGrid stores the list,
 * makes one BoundField per description in list order, and binds the table's view. Each row that
 * the binding creates passes through OnRowCreated, which reads the same stored list to hide the
 * cells of columns marked not visible. Cell i of a row therefore belongs to description i, and the
 * list has to be stored before DataBind runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web.UI.WebControls;

namespace FT.GenericBL
{
    /// <summary>
    /// The look and content of one report grid column.
    /// </summary>
    public class ColumnAttributes
    {
        public string strColName = string.Empty;
        public string strColId = string.Empty;
        public int iColWidth;
        public string strCssClass = string.Empty;
        public string strSymbolCss = string.Empty;
        public string strRowCss = string.Empty;
        public string strLeftPad = string.Empty;
        public string strRightPad = string.Empty;
        public string strItemCss = string.Empty;
        /// <summary>
        /// HTML colour strings such as "#123456", parsed by ColorTranslator.FromHtml; an empty
        /// value leaves the cell colour unset.
        /// </summary>
        public string strItemBackColor = string.Empty;
        public string strItemForeColor = string.Empty;
        public string ChartsAllowed = string.Empty;
        public string SORAllowed = string.Empty;
        public string AlertAllowed = string.Empty;
        public HorizontalAlign HorizontalAlign;
        // A column that is not visible still goes out in every row, hidden at zero width.
        public bool isVisible = true;
    }

    /// <summary>
    /// Report grid: a GridView bound to a table with one column for each ColumnAttributes.
    /// </summary>
    public class FTReportGridUC : GridView
    {
        #region Properties
        public bool CSVReport { get; set; }
        public bool EmailReport { get; set; }
        public bool PrintReport { get; set; }
        public bool CustomPaging { get; set; }

        /// <summary>
        /// Forwards to RowStyle, so the class lands on the tr of each non-alternating data row.
        /// </summary>
        public string GridRowCss
        {
            get { return RowStyle.CssClass; }
            set { RowStyle.CssClass = value; }
        }

        public string GridAltRowCss
        {
            get { return AlternatingRowStyle.CssClass; }
            set { AlternatingRowStyle.CssClass = value; }
        }

        public string GridHeaderCss
        {
            get { return HeaderStyle.CssClass; }
            set { HeaderStyle.CssClass = value; }
        }
        #endregion

        /// <summary>
        /// Shared with OnRowCreated; it is empty until the first BindReportGrid, and each call
        /// replaces it with the caller's list.
        /// </summary>
        List<ColumnAttributes> lstColumns = new List<ColumnAttributes>();

        /// <summary>
        /// Makes the grid's columns from lstColumnAttributes and binds the table's DefaultView, so its RowFilter applies.
        /// </summary>
        public void BindReportGrid(DataTable dtData, List<ColumnAttributes> lstColumnAttributes, bool bMobile, bool bTablet)
        {
            lstColumns = lstColumnAttributes;
            // Without this the table's own columns would also be generated, after the bound ones,
            // and cells would no longer match descriptions by index.
            AutoGenerateColumns = false;
            // Clearing first makes a second call rebuild the columns instead of appending to the
            // previous set.
            Columns.Clear();
            foreach (ColumnAttributes objColumn in lstColumns)
            {
                BoundField bfColumn = new BoundField();
                bfColumn.DataField = objColumn.strColId;
                bfColumn.HeaderText = objColumn.strColName;
                bfColumn.HeaderStyle.Width = Unit.Pixel(objColumn.iColWidth);
                bfColumn.HeaderStyle.CssClass = objColumn.strCssClass;
                bfColumn.ItemStyle.HorizontalAlign = objColumn.HorizontalAlign;
                bfColumn.ItemStyle.CssClass = objColumn.strItemCss;
                if (!String.IsNullOrEmpty(objColumn.strItemBackColor))
                {
                    bfColumn.ItemStyle.BackColor = ColorTranslator.FromHtml(objColumn.strItemBackColor);
                }
                if (!String.IsNullOrEmpty(objColumn.strItemForeColor))
                {
                    bfColumn.ItemStyle.ForeColor = ColorTranslator.FromHtml(objColumn.strItemForeColor);
                }
                Columns.Add(bfColumn);
            }
            // A description whose strColId is not a column of the table makes DataBind throw when
            // its BoundField looks up the field.
            DataSource = dtData.DefaultView;
            DataBind();
        }

        /// <summary>
        /// Runs for each header, data and footer row as it is created; a row whose cell count
        /// differs from the description count, such as the single-cell empty-data row, is left as
        /// it is.
        /// </summary>
        protected override void OnRowCreated(GridViewRowEventArgs e)
        {
            // Cells of hidden columns keep their values but are not displayed.
            if (e.Row.Cells.Count == lstColumns.Count)
            {
                for (int i = 0; i < lstColumns.Count; i++)
                {
                    if (!lstColumns[i].isVisible)
                    {
                        // Only a CSS display rule is added, so the cell still renders its value;
                        // header cells are hidden the same way.
                        e.Row.Cells[i].Style["display"] = "none";
                    }
                }
            }
            base.OnRowCreated(e);
        }
    }
}
