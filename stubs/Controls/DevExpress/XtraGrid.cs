// Stand-in for DevExpress.XtraGrid (DevExpress is not served): a DataGridView that shows the
// bound rows in the columns of its main view.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            ViewCollection = new List<BaseView>();
        }

        public BaseView MainView { get; set; }

        public List<BaseView> ViewCollection { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InRow { get; set; }
        public bool InRowCell { get; set; }
        public int RowHandle { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : BaseView, ISupportInitialize
    {
        public GridView()
        {
            Columns = new List<GridColumn>();
            Appearance = new GridViewAppearances();
            OptionsBehavior = new GridOptionsBehavior { Editable = true };
            OptionsCustomization = new GridOptionsCustomization();
            OptionsMenu = new GridOptionsMenu();
            OptionsView = new GridOptionsView();
        }

        public List<GridColumn> Columns { get; private set; }
        public GridViewAppearances Appearance { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsMenu OptionsMenu { get; private set; }
        public GridOptionsView OptionsView { get; private set; }

        public int FocusedRowHandle
        {
            // With no current row this gives -1, where DevExpress gives
            // GridControl.InvalidRowHandle.
            get { return GridControl.CurrentRow == null ? -1 : GridControl.CurrentRow.Index; }
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            DataGridView.HitTestInfo hit = GridControl.HitTest(point.X, point.Y);
            return new GridHitInfo { RowHandle = hit.RowIndex, InRow = hit.RowIndex >= 0, InRowCell = hit.Type == DataGridViewHitTestType.Cell };
        }

        /// <summary>
        /// Selects the row and makes it the focused one, as a click on it does.
        /// </summary>
        public void SelectRow(int rowHandle)
        {
            // DevExpress's SelectRow only adds the row to the selection and leaves focus where it
            // is; this stub also makes it the current row.
            GridControl.CurrentCell = GridControl.Rows[rowHandle].Cells[0];
            GridControl.Rows[rowHandle].Selected = true;
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < GridControl.Rows.Count ? GridControl.Rows[rowHandle].DataBoundItem : null;
        }

        /// <summary>
        /// Reads the bound rows again, so that changed values show.
        /// </summary>
        public void RefreshData()
        {
            ((CurrencyManager)GridControl.BindingContext[GridControl.DataSource]).Refresh();
        }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Shows the visible columns in the grid, in their VisibleIndex order.
        /// </summary>
        public void EndInit()
        {
            // Columns reach the grid only in this call, all as text box columns; DevExpress shows
            // later changes to Columns at once, and this stub does not.
            GridControl.Columns.Clear();
            foreach (GridColumn column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                GridControl.Columns.Add(new DataGridViewTextBoxColumn { Name = column.Name, HeaderText = column.Caption, DataPropertyName = column.FieldName });
            GridControl.ReadOnly = !OptionsBehavior.Editable;
            if (Appearance.HeaderPanel.Options.UseTextOptions && Appearance.HeaderPanel.TextOptions.HAlignment == HorzAlignment.Center)
                GridControl.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }
    }

    public class GridViewAppearances
    {
        public GridViewAppearances()
        {
            HeaderPanel = new AppearanceObject();
        }

        public AppearanceObject HeaderPanel { get; private set; }
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; }
    }
}
