using System.Drawing;
using System.Windows.Forms;

namespace iScribe
{
    /// <summary>
    /// A grid cell that shows no content and raises no content click. Its borders toward the
    /// columns named by LeftColumn and RightColumn are not drawn, so those cells read as one.
    /// RColumn also joins it to the column on its right on screen.
    /// </summary>
    public class MergeCells : DataGridViewTextBoxCell
    {
        public int LeftColumn { get; set; }

        public int RightColumn { get; set; }

        public bool RColumn { get; set; }

        protected override Rectangle GetContentBounds(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex)
        {
            return Rectangle.Empty;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            DataGridViewAdvancedBorderStyle borderStyle = new DataGridViewAdvancedBorderStyle();
            borderStyle.Top = advancedBorderStyle.Top;
            borderStyle.Bottom = advancedBorderStyle.Bottom;
            borderStyle.Left = IsJoined(OwningColumn.DisplayIndex - 1) ? DataGridViewAdvancedCellBorderStyle.None : advancedBorderStyle.Left;
            borderStyle.Right = RColumn || IsJoined(OwningColumn.DisplayIndex + 1) ? DataGridViewAdvancedCellBorderStyle.None : advancedBorderStyle.Right;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, null, null, errorText, cellStyle, borderStyle, paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ContentBackground));
        }

        /// <summary>
        /// True when the visible column shown at displayIndex is LeftColumn or RightColumn.
        /// </summary>
        private bool IsJoined(int displayIndex)
        {
            foreach (DataGridViewColumn column in DataGridView.Columns)
            {
                if (column.Visible && column.DisplayIndex == displayIndex)
                    return column.Index == LeftColumn || column.Index == RightColumn;
            }
            return false;
        }
    }
}
