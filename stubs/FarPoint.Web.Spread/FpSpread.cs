// Stand-in for FarPoint Spread for ASP.NET, a commercial grid that no registry serves: only the
// members that the page calls. It renders an HTML table, keeps its cells in ViewState and raises
// its events from a click's post-back.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FarPoint.Web.Spread
{
    public interface ICellType { }

    [Serializable]
    public class TextCellType : ICellType { }

    [Serializable]
    public class CheckBoxCellType : ICellType { }

    /// <summary>
    /// SpreadCommandEventArgs is empty in this stub, unlike FarPoint's class, which carries the
    /// command's name and argument; handlers here get the clicked cell only from the sheet's
    /// ActiveRow and ActiveColumn.
    /// </summary>
    public class SpreadCommandEventArgs : EventArgs { }

    public delegate void SpreadCommandEventHandler(object sender, SpreadCommandEventArgs e);

    [Serializable]
    public class Column
    {
        public ICellType CellType;
        public string Label;
    }

    [Serializable]
    public class Cell
    {
        public object Value;
        public object Tag;
        public string Note;
        public HorizontalAlign HorizontalAlign;
        public ICellType CellType;
        public bool Locked;

        public string Text
        {
            get { return Convert.ToString(Value); }
            set { Value = value; }
        }
    }

    [Serializable]
    public class SheetView
    {
        readonly Dictionary<string, Cell> cells = new Dictionary<string, Cell>();
        readonly Dictionary<int, Column> columns = new Dictionary<int, Column>();
        int rowCount;
        public int ColumnCount, PageSize, ActiveRow, ActiveColumn;

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                foreach (string key in new List<string>(cells.Keys))
                    if (int.Parse(key.Split(',')[0]) >= value) cells.Remove(key);
                rowCount = value;
            }
        }

        // Cells[row, col] and Columns[col] are the sheet's own indexers.
        public SheetView Cells { get { return this; } }
        public SheetView Columns { get { return this; } }

        public Cell this[int row, int col]
        {
            get
            {
                Cell cell;
                if (!cells.TryGetValue(row + "," + col, out cell)) cells[row + "," + col] = cell = new Cell();
                return cell;
            }
        }

        public Column this[int col]
        {
            get
            {
                if (!columns.ContainsKey(col)) columns[col] = new Column();
                return columns[col];
            }
        }

        internal bool IsCheckBox(int row, int col)
        {
            return (this[row, col].CellType ?? this[col].CellType) is CheckBoxCellType;
        }
    }

    public class FpSpread : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        SheetView sheet = new SheetView();
        NameValueCollection postedTicks;

        public event SpreadCommandEventHandler CellClick;
        public event EventHandler SelectedIndexChanged;
        public event SpreadCommandEventHandler ButtonCommand;

        public SheetView[] Sheets { get { return new[] { sheet }; } }
        public SheetView ActiveSheetView { get { return sheet; } }

        // The ticks posted with the form become the checkbox cells' values, 1 or 0, once; a
        // locked cell keeps its value.
        public void SaveChanges()
        {
            if (postedTicks == null) return;
            for (int row = 0; row < sheet.RowCount; row++)
                for (int col = 0; col < sheet.ColumnCount; col++)
                    if (sheet.IsCheckBox(row, col) && !sheet[row, col].Locked)
                        sheet[row, col].Value = postedTicks[CheckBoxName(row, col)] != null ? 1 : 0;
            postedTicks = null;
        }

        string CheckBoxName(int row, int col)
        {
            return UniqueID + "$" + row + "_" + col;
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            postedTicks = postCollection;
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] rowCol = eventArgument.Split(',');
            sheet.ActiveRow = int.Parse(rowCol[0]);
            sheet.ActiveColumn = int.Parse(rowCol[1]);
            if (sheet.IsCheckBox(sheet.ActiveRow, sheet.ActiveColumn))
            {
                if (ButtonCommand != null) ButtonCommand(this, new SpreadCommandEventArgs());
                return;
            }
            if (CellClick != null) CellClick(this, new SpreadCommandEventArgs());
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
        }

        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), sheet);
        }

        protected override void LoadViewState(object savedState)
        {
            Pair state = (Pair)savedState;
            base.LoadViewState(state.First);
            sheet = (SheetView)state.Second;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            SaveChanges();
            Page.RegisterRequiresPostBack(this);
        }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Table; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            StringBuilder html = new StringBuilder("<tr>");
            for (int col = 0; col < sheet.ColumnCount; col++)
                html.Append("<th>").Append(HttpUtility.HtmlEncode(sheet[col].Label)).Append("</th>");
            html.Append("</tr>");
            for (int row = 0; row < sheet.RowCount; row++)
            {
                html.Append("<tr>");
                for (int col = 0; col < sheet.ColumnCount; col++)
                {
                    Cell cell = sheet[row, col];
                    string click = HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackEventReference(this, row + "," + col));
                    html.Append(cell.HorizontalAlign == HorizontalAlign.NotSet ? "<td" : "<td align=\"" + cell.HorizontalAlign + "\"");
                    if (sheet.IsCheckBox(row, col))
                        html.Append("><input type=\"checkbox\" name=\"").Append(CheckBoxName(row, col)).Append("\" onclick=\"").Append(click).Append("\"")
                            .Append(cell.Text == "1" ? " checked=\"checked\"" : "").Append(cell.Locked ? " disabled=\"disabled\"" : "").Append(" />");
                    else
                        html.Append(" onclick=\"").Append(click).Append("\">").Append(HttpUtility.HtmlEncode(cell.Text));
                    html.Append("</td>");
                }
                html.Append("</tr>");
            }
            writer.Write(html.ToString());
        }
    }
}
